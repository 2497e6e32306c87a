/*
 * A minutes and seconds editor that keeps a total number of seconds in the Value dependency
 * property and shows it in two text boxes, minutes and two-digit seconds. RestrictKeyDown filters
 * the digits the user types. UpdateData parses text changes back into Value, and UpdateUI_NoChecks
 * writes Value changes back to the text. The shared skipUpdate flag and the detaching of
 * TextChanged handlers keep these two directions from re-entering each other. Spinner buttons step
 * the seconds by Increment and the minutes by 60.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SimDesigner
{
  // Expanded version of TimeUpDown
  // Exposes the Seconds as "Value"
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Controls.UserControl.set_Content(System.Object)")]
  public partial class TimeUpDownEx : UserControl
  {
    public TimeUpDownEx()
    {
      InitializeComponent();

      min.KeyDown += RestrictKeyDown;
      sec.KeyDown += RestrictKeyDown;
      min.TextChanged += min_TextChanged;
      sec.TextChanged += sec_TextChanged;
      minSpinnerUp.Click += minSpinnerUp_Click;
      minSpinnerDown.Click += minSpinnerDown_Click;
      secSpinnerUp.Click += secSpinnerUp_Click;
      secSpinnerDown.Click += secSpinnerDown_Click;

      Minimum = 0;
      // Fills the boxes from the default Value of 0, showing "0" and "00".
      UpdateUI_NoChecks();
    }



    /// <summary>
    /// Takes over typing from the box: a digit key from the main row or the numpad is inserted at
    /// the caret by hand. At MaxLength, a digit typed at the end drops the first character, so "05"
    /// plus 7 gives "57"; typed anywhere else it overwrites the character at the caret. A lone "0"
    /// is replaced outright.
    /// </summary>
    void RestrictKeyDown(object sender, KeyEventArgs e)
    {
      // Skip TAB
      if (e.Key == Key.Tab)
        return;

      // Convert key to value
      int value = -1;
      if (e.Key >= Key.D0 && e.Key <= Key.D9)
        value = ((int)e.Key) - (int)Key.D0;
      else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
        value = ((int)e.Key) - (int)Key.NumPad0;

      if (value >= 0 && value <= 9)
      {
        var tb = sender as TextBox;
        int max = tb.MaxLength;
        int pos = tb.SelectionStart;
        string text = tb.Text;
        int len = text.Length;

        // Adjust text
        if (len == max)
        {
          if (pos == len)
          {
            pos = len - 1;
            text = text.Substring(1); // remove 1st
          }
          else
            text = text.Remove(pos, 1);
        }
        else if (len == 1 && text == "0")
        {
          pos = 0;
          text = "";
        }

        // Insert value
        text = text.Insert(pos, value.ToString());

        // Set value
        tb.Text = text;

        // Update selection
        tb.SelectionStart = pos + 1;
      }

      // Every key except Tab is marked handled, including non-digits, so the box never types the
      // key itself.
      e.Handled = true;
    }


    void secSpinnerUp_Click(object sender, RoutedEventArgs e)
    {
      int sec = 0;
      // Rounds down to a multiple of Increment and steps one further: with Increment 5, a Value of
      // 7 gives (7/5+1)*5 = 10, not 12.
      sec = (Value / Increment + 1) * Increment;
      Value = sec; // Set final value

      // Update UI
      UpdateUI_NoChecks();
    }
    void secSpinnerDown_Click(object sender, RoutedEventArgs e)
    {
      int sec = 0;
      // With Increment 5, a Value of 7 gives (1-1)*5 = 0; a result below Minimum is raised to
      // Minimum.
      sec = sec = (Value / Increment - 1) * Increment;
      if (sec < Minimum)
        sec = Minimum;

      Value = sec; // Set final value

      // Update UI
      UpdateUI_NoChecks();
    }
    void minSpinnerUp_Click(object sender, RoutedEventArgs e)
    {
      int sec = 0;
      // At Minimum the step goes to exactly 60 seconds, so a Minimum of 15 steps to 1:00 rather
      // than 1:15.
      if (Value == Minimum)
        sec = 60;
      else
        sec = Value + 60;

      Value = sec; // Set final value

      // Update UI
      UpdateUI_NoChecks();
    }
    void minSpinnerDown_Click(object sender, RoutedEventArgs e)
    {
      // Taking off a whole minute keeps the seconds part; 0:40 would give -20, which is clamped to
      // Minimum.
      int sec = Value - 60;

      if (sec < Minimum)
        sec = Minimum;

      Value = sec; // Set final value

      // Update UI
      UpdateUI_NoChecks();
    }

    void sec_TextChanged(object sender, TextChangedEventArgs e)
    {
      int result = 0;
      // Text that doesn't parse, such as an empty box, leaves Value unchanged until the box holds
      // a number.
      if (!Int32.TryParse(sec.Text, out result))
        return;

      UpdateData();
    }
    void min_TextChanged(object sender, TextChangedEventArgs e)
    {
      int result = 0;
      if (!Int32.TryParse(min.Text, out result))
        return;

      UpdateData();
    }

    // Text Properties
    int Minutes
    {
      // Unparseable text counts as 0 minutes.
      get
      {
        int result = 0;
        if (Int32.TryParse(min.Text, out result))
          return result;

        return 0;
      }
    }
    int Seconds
    {
      get
      {
        int result = 0;
        if (Int32.TryParse(sec.Text, out result))
          return result;

        return 0;
      }
    }

    /// <summary>
    /// Set while either UpdateData or UpdateUI_NoChecks runs, so writing Value from the text
    /// doesn't rewrite the text being typed.
    /// </summary>
    bool skipUpdate = false;

    // Update underlying data from user input
    void UpdateData()
    {
      if (skipUpdate)
        return;
      skipUpdate = true;// Lock update

      bool update = false;

      // Calc seconds, check for '59' limit
      var sec = Seconds;
      // Seconds above 59 are cut to 59 and the text is rewritten afterwards, so typing 75 shows
      // 59; 2 minutes and 30 seconds give 150.
      int secBounded = sec;
      if (secBounded > 59)
      {
        secBounded = 59;
        update = true;
      }

      int totalSec = (Minutes * 60) + secBounded;

      // Check minimum limit
      if (totalSec < Minimum)
      {
        totalSec = Minimum;
        update = true;
      }

      // Setting Value raises OnValueChanged, but its UpdateUI_NoChecks call returns at once
      // because the guard is still set.
      Value = totalSec;
      skipUpdate = false;

      // Check for limits that require UI update
      if (update)
        UpdateUI_NoChecks();
    }


    // DP
    public static readonly DependencyProperty ValueProperty =
      DependencyProperty.Register("Value", typeof(Int32), typeof(TimeUpDownEx), new PropertyMetadata(0, OnValueChanged));
    static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var tc = d as TimeUpDownEx;
      if (tc == null)
        return;

      // Reached for changes from bindings and from the spinners.
      tc.UpdateUI_NoChecks();
    }
    public Int32 Value
    {
      get { return (Int32)GetValue(ValueProperty); }
      set { SetValue(ValueProperty, value); }
    }

    // Minimum
    public static readonly DependencyProperty MinimumProperty =
      DependencyProperty.Register("Minimum", typeof(Int32), typeof(TimeUpDownEx), new PropertyMetadata(0, OnMinimumChanged));
    static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Throws for any Minimum outside 0..59 seconds.
      int newValue = (int)e.NewValue;
      if (newValue < 0 || newValue > 59)
        throw new ApplicationException("TimeUpDownEx.Minimum must be between 0-59 seconds");
    }
    public Int32 Minimum
    {
      get { return (Int32)GetValue(MinimumProperty); }
      set { SetValue(MinimumProperty, value); }
    }

    // Increment Seconds for "Value"
    public static readonly DependencyProperty IncrementProperty =
      DependencyProperty.Register("Increment", typeof(Int32), typeof(TimeUpDownEx), new PropertyMetadata(1, OnIncrementChanged));
    static void OnIncrementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }
    public Int32 Increment
    {
      get { return (Int32)GetValue(IncrementProperty); }
      set { SetValue(IncrementProperty, value); }
    }

    const int MaxMinutes = 999;

    // Update TextBoxs from data
    void UpdateUI_NoChecks()
    {
      if (skipUpdate)
        return;
      skipUpdate = true; // Lock update

      int val = Value;

      // The handlers are detached as well as guarded, so writing the text triggers no UpdateData
      // at all.
      min.TextChanged -= min_TextChanged; // remove events for sec/min
      sec.TextChanged -= sec_TextChanged;

      // For example, a Value of 125 shows "2" and "05".
      min.Text = (val / 60).ToString();
      sec.Text = (val % 60).ToString("00");

      min.TextChanged += min_TextChanged; // re-add events for sec/min
      sec.TextChanged += sec_TextChanged;

      skipUpdate = false;
    }
  }

}
