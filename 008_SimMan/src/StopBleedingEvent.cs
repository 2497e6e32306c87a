/*
 * Defines a dialog for a stop-bleeding event at an upper or lower location, fixed at construction,
 * where the user picks one of four methods on image radio buttons. The choice round-trips through
 * the inherited eventElement. getAttributes writes a name such as "Stopped lower bleeding with
 * tourniquet" plus fixed DOC, BOOL and "1" fields, then calls the base serializer.
 * UnPackAttributes parses those fields back and maps the name to a button. writeToUnifiedFormat
 * adds an AND of an event-value test and an event test on one location id to the conditions
 * collection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;

namespace SimMan
{
    public class StopBleedingEvent : GenericVariableEvent
    {
        /// <summary>
        /// The location selects the event name, the attribute prefix, the unified event id and the
        /// identification key.
        /// </summary>
        public enum BleedingLocation
        {
            UPPER,
            LOWER,
        }

        /// <summary>
        /// Set only in the constructor and never read from attributes. A lower name loaded into an
        /// upper instance still checks the matching button, and the next getAttributes writes the
        /// upper prefix.
        /// </summary>
        private BleedingLocation mLocation;
        private System.ComponentModel.IContainer components = null;

        public StopBleedingEvent(BleedingLocation aLocation)
        {
            mLocation = aLocation;

            InitializeComponent();

            if (aLocation == BleedingLocation.UPPER)
                setEventName("StopUpperBleedingEvent");
            else
                setEventName("StopLowerBleedingEvent");

            // A new element starts with DOC source and BOOL type, and dressing is preselected, so
            // a new event defaults to dressing.
            eventElement            = new GenericVariableEvent.GenericVariableEventElement();
            eventElement.source     = Source.DOC;
            eventElement.type       = Type.BOOL;
            dressingButton.Checked  = true;

            translateDialog ();
            AdjustLayout();
        }

        public void translateDialog()
        {
            // The keys passed to Params.resTranslate are the English texts themselves.
            this.Text = Params.resTranslate("Stop bleeding");

            dressingLabel.Text          = Params.resTranslate("Dressing");
            directPressureLabel.Text    = Params.resTranslate("Direct pressure");
            pliersLabel.Text            = Params.resTranslate("Pliers/forceps");
            tourniquetLabel.Text        = Params.resTranslate("Tourniquet");
        }

        public override void setAttributes()
        {
            base.setAttributes();
        }

        public override void UnPackAttributes(String attributes)
        {
            // Empty text returns before the base parse, keeping the constructor defaults. Null is
            // not caught here and goes on to base.UnPackAttributes.
            if (attributes == "")
                return;

            base.UnPackAttributes(attributes);
            eventElement.name = getElement("name");
            string source = getElement("source");
            // Unrecognized source or type text keeps the earlier value; for example, source "X"
            // leaves DOC.
            if (source == Source.DOC.ToString())
                eventElement.source = Source.DOC;
            if (source == Source.MODEL.ToString())
                eventElement.source = Source.MODEL;
            string type = getElement("type");
            if (type == Type.BOOL.ToString())
                eventElement.type = Type.BOOL;
            if (type == Type.INT.ToString())
                eventElement.type = Type.INT;
            if (type == Type.DOUBLE.ToString())
                eventElement.type = Type.DOUBLE;
            if (type == Type.EVENT.ToString())
                eventElement.type = Type.EVENT;
            eventElement.data = getElement("value");

            // Both locations map to the same button, and a name outside these eight cases changes
            // no selection.
            switch (eventElement.name)
            {
            case "Stopped upper bleeding with dressing":
            case "Stopped lower bleeding with dressing":
                dressingButton.Checked = true;
                break;
            case "Stopped upper bleeding with direct pressure":
            case "Stopped lower bleeding with direct pressure":
                directPressureButton.Checked = true;
                break;
            case "Stopped upper bleeding with pliers/forceps":
            case "Stopped lower bleeding with pliers/forceps":
                pliersButton.Checked = true;
                break;
            case "Stopped upper bleeding with tourniquet":
            case "Stopped lower bleeding with tourniquet":
                tourniquetButton.Checked = true;
                break;
            }
        }

        public override string getAttributes()
        {
            // Example: lower location with pliers checked gives "Stopped lower bleeding with
            // pliers/forceps", a name UnPackAttributes matches.
            string name = "Stopped upper bleeding with ";
            if (mLocation == BleedingLocation.LOWER)
                name = "Stopped lower bleeding with ";

            if (dressingButton.Checked)
                name += "dressing";
            else if (directPressureButton.Checked)
                name += "direct pressure";
            else if (pliersButton.Checked)
                name += "pliers/forceps";
            else if (tourniquetButton.Checked)
                name += "tourniquet";

            // Source, type and data are overwritten on every call, so values parsed by
            // UnPackAttributes do not survive a save.
            eventElement.name = name;
            eventElement.data = "1";
            eventElement.source = Source.DOC;
            eventElement.type = Type.BOOL;
            return base.getAttributes();
        }

        public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
        {
            // Setup AnyCondition
            var anyCondition = new AnyConditionType
            {
                AndCondition = new AndConditionType()
            };

            // Example: lower location with tourniquet tests "Zalrevel.Event.Stop lower bleeding"
            // for the value "Tourniquet". These method texts are capitalized, unlike the attribute
            // names.
            var locationCondition = Unified.getEventValueCondition();
            if (mLocation == BleedingLocation.LOWER)
                locationCondition.EventValueCondition.IdToTest = "Zalrevel.Event.Stop lower bleeding";
            else
                locationCondition.EventValueCondition.IdToTest = "Zalrevel.Event.Stop upper bleeding";

            string dressingType = "";
            if (dressingButton.Checked)
                dressingType = "Dressing";
            else if (directPressureButton.Checked)
                dressingType = "Direct pressure";
            else if (pliersButton.Checked)
                dressingType = "Pliers/forceps";
            else if (tourniquetButton.Checked)
                dressingType = "Tourniquet";
            locationCondition.EventValueCondition.StringValue = dressingType;

            var eventCondition = Unified.getEventCondition();
            // The right term tests the same event id as the value test, and the two are joined
            // under AndCondition.
            eventCondition.EventCondition.IdToTest = locationCondition.EventValueCondition.IdToTest;

            anyCondition.AndCondition.LeftTerm = locationCondition;
            anyCondition.AndCondition.RightTerm = eventCondition;

            // The AnyCondition wrapper goes into the collection, while the caller gets the inner
            // AndCondition.
            conditions.ConditionCol.Add(anyCondition);

            return anyCondition.AndCondition;
        }

        public override string getIdentification()
        {
            // Builds a resource key such as "StopLowerBleedingTourniquet" and returns its
            // translation.
            string name = "StopUpper";
            if (mLocation == BleedingLocation.LOWER)
                name = "StopLower";

            if (dressingButton.Checked)
                name += "BleedingDressing";
            else if (directPressureButton.Checked)
                name += "BleedingDirectPressure";
            else if (pliersButton.Checked)
                name += "BleedingPliers";
            else if (tourniquetButton.Checked)
                name += "BleedingTourniquet";

            return Params.resTranslate(name);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose with one present, and the base
            // then releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StopBleedingEvent));
            this.dressingButton = new System.Windows.Forms.RadioButton();
            this.tourniquetLabel = new System.Windows.Forms.Label();
            this.tourniquetButton = new System.Windows.Forms.RadioButton();
            this.pliersLabel = new System.Windows.Forms.Label();
            this.pliersButton = new System.Windows.Forms.RadioButton();
            this.directPressureLabel = new System.Windows.Forms.Label();
            this.directPressureButton = new System.Windows.Forms.RadioButton();
            this.dressingLabel = new System.Windows.Forms.Label();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.dressingButton);
            this.contentPanel.Controls.Add(this.tourniquetLabel);
            this.contentPanel.Controls.Add(this.tourniquetButton);
            this.contentPanel.Controls.Add(this.dressingLabel);
            this.contentPanel.Controls.Add(this.pliersLabel);
            this.contentPanel.Controls.Add(this.directPressureButton);
            this.contentPanel.Controls.Add(this.pliersButton);
            this.contentPanel.Controls.Add(this.directPressureLabel);
            this.contentPanel.Size = new System.Drawing.Size(488, 133);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Location = new System.Drawing.Point(0, 133);
            // 
            // dressingButton
            // 
            this.dressingButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.dressingButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.dressingButton.Image = ((System.Drawing.Image)(resources.GetObject("dressingButton.Image")));
            this.dressingButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dressingButton.Location = new System.Drawing.Point(46, 12);
            this.dressingButton.Name = "dressingButton";
            this.dressingButton.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.dressingButton.Size = new System.Drawing.Size(76, 82);
            this.dressingButton.TabIndex = 65;
            this.dressingButton.TabStop = true;
            this.dressingButton.UseVisualStyleBackColor = true;
            // 
            // tourniquetLabel
            // 
            this.tourniquetLabel.AutoSize = true;
            this.tourniquetLabel.Location = new System.Drawing.Point(367, 98);
            this.tourniquetLabel.Name = "tourniquetLabel";
            this.tourniquetLabel.Size = new System.Drawing.Size(86, 14);
            this.tourniquetLabel.TabIndex = 78;
            this.tourniquetLabel.Text = "<Tourniquet>";
            // 
            // tourniquetButton
            // 
            this.tourniquetButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.tourniquetButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tourniquetButton.Image = ((System.Drawing.Image)(resources.GetObject("tourniquetButton.Image")));
            this.tourniquetButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tourniquetButton.Location = new System.Drawing.Point(367, 12);
            this.tourniquetButton.Name = "tourniquetButton";
            this.tourniquetButton.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tourniquetButton.Size = new System.Drawing.Size(76, 82);
            this.tourniquetButton.TabIndex = 77;
            this.tourniquetButton.TabStop = true;
            this.tourniquetButton.UseVisualStyleBackColor = true;
            // 
            // pliersLabel
            // 
            this.pliersLabel.AutoSize = true;
            this.pliersLabel.Location = new System.Drawing.Point(262, 98);
            this.pliersLabel.Name = "pliersLabel";
            this.pliersLabel.Size = new System.Drawing.Size(97, 14);
            this.pliersLabel.TabIndex = 76;
            this.pliersLabel.Text = "<Pliers/forceps>";
            // 
            // pliersButton
            // 
            this.pliersButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.pliersButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pliersButton.Image = ((System.Drawing.Image)(resources.GetObject("pliersButton.Image")));
            this.pliersButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pliersButton.Location = new System.Drawing.Point(262, 12);
            this.pliersButton.Name = "pliersButton";
            this.pliersButton.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.pliersButton.Size = new System.Drawing.Size(76, 82);
            this.pliersButton.TabIndex = 75;
            this.pliersButton.TabStop = true;
            this.pliersButton.UseVisualStyleBackColor = true;
            // 
            // directPressureLabel
            // 
            this.directPressureLabel.AutoSize = true;
            this.directPressureLabel.Location = new System.Drawing.Point(148, 98);
            this.directPressureLabel.Name = "directPressureLabel";
            this.directPressureLabel.Size = new System.Drawing.Size(107, 14);
            this.directPressureLabel.TabIndex = 74;
            this.directPressureLabel.Text = "<Direct pressure>";
            // 
            // directPressureButton
            // 
            this.directPressureButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.directPressureButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.directPressureButton.Image = ((System.Drawing.Image)(resources.GetObject("directPressureButton.Image")));
            this.directPressureButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.directPressureButton.Location = new System.Drawing.Point(151, 12);
            this.directPressureButton.Name = "directPressureButton";
            this.directPressureButton.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.directPressureButton.Size = new System.Drawing.Size(76, 82);
            this.directPressureButton.TabIndex = 73;
            this.directPressureButton.TabStop = true;
            this.directPressureButton.UseVisualStyleBackColor = true;
            // 
            // dressingLabel
            // 
            this.dressingLabel.AutoSize = true;
            this.dressingLabel.Location = new System.Drawing.Point(43, 99);
            this.dressingLabel.Name = "dressingLabel";
            this.dressingLabel.Size = new System.Drawing.Size(70, 14);
            this.dressingLabel.TabIndex = 72;
            this.dressingLabel.Text = "<Dressing>";
            // 
            // StopBleedingEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 237);
            this.Name = "StopBleedingEvent";
            this.Text = "<StopBleedingEvent>";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The four method buttons share contentPanel, so checking one unchecks the others. The
        /// labels under them get their texts in translateDialog.
        /// </summary>
        private RadioButton dressingButton;
        private Label tourniquetLabel;
        private RadioButton tourniquetButton;
        private Label pliersLabel;
        private RadioButton pliersButton;
        private Label directPressureLabel;
        private RadioButton directPressureButton;
        private Label dressingLabel;
    }
}
