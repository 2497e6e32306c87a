/*
 * Tests three parts of the UI base library: the property-name helper of PropertyChangedBase, the
 * named SingleInstanceGuard, and TelravioBaseForm with its Lato font loader. Model and ClickForm
 * are minimal subclasses that give the tests access to protected members.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telravio.Ui.Base.Bases;
using Telravio.Ui.Base.Bases.Forms;
using Telravio.Ui.Base.Helpers;
using Xunit;

namespace TelravioUiBase.Tests
{
    public class UiBaseTests
    {
        private class Model : PropertyChangedBase
        {
            public int Value { get; set; }
            public int Field;
            /// <summary>
            /// The lambda names the property, so the event carries "Value" without a string
            /// literal.
            /// </summary>
            public void Changed() => NotifyPropertyChanged(() => Value);
        }

        [Fact]
        public void PropertyChangedBaseNamesThePropertyAndRejectsAField()
        {
            var model = new Model();
            var names = new List<string>();
            model.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            model.Changed();
            Assert.Equal(new[] { "Value" }, names);
            // A lambda that reads a field rather than a property is rejected with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => PropertyChangedBase.GetPropertyName(() => model.Field));
        }

        [Fact]
        public void SingleInstanceGuardAdmitsOnePrimaryAtATime()
        {
            // A random suffix keeps the guard name from clashing with other runs or tests.
            var name = "h7-guard-" + Guid.NewGuid();
            using (var first = SingleInstanceGuard.TryAcquire(name))
            using (var second = SingleInstanceGuard.TryAcquire(name))
            {
                Assert.True(first.IsPrimaryInstance);
                Assert.False(second.IsPrimaryInstance);
                // With bypass: true the guard reports primary even while first still holds the
                // name.
                Assert.True(SingleInstanceGuard.TryAcquire(name, bypass: true).IsPrimaryInstance);
            }
        }

        private class ClickForm : TelravioBaseForm
        {
            public readonly Button Button = new Button { Text = "OK", Tag = "NoLato" };
            public ClickForm() : base(null)
            {
                Controls.Add(Button);
                GenericEventRegister(Button);
            }
        }

        [Fact]
        public void BaseFormLoadsWithLatoFallbackAndTakesClicks()
        {
            // The loader is switched on globally before the form is built, so the form's
            // construction and display try to load the font.
            LatoWinFormsFont.Enabled = true;
            using (var form = new ClickForm())
            {
                var clicks = 0;
                form.Button.Click += (s, e) => clicks++;
                // The font is taken before Show, so the comparison shows whether loading changed
                // it.
                var font = form.Font;
                form.Show();
                form.Button.PerformClick();
                // The Lato files are not shipped, so the loader falls back to the form's own font.
                Assert.Equal(font.Name, form.Font.Name);
                Assert.Equal(1, clicks);
            }
        }
    }
}
