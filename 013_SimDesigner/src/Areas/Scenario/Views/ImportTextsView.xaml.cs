namespace SimDesigner.Areas.Scenario.Views
{
    /// <summary>
    /// The scenario texts read from an import file: the file's scenario name and language, the
    /// warnings where they differ from the open scenario, and one row a text (context, original,
    /// new text, status) that is applied when checked. OK runs OkClickCommand, which applies the
    /// checked rows and closes; the rest is bound by name convention.
    /// </summary>
    public partial class ImportTextsView : CustomChildWindow
    {
        public ImportTextsView()
        {
            InitializeComponent();
        }
    }
}
