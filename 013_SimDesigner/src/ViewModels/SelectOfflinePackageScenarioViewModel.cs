/*
 * Lets the user pick one scenario from an offline package list whose entries are "name;value"
 * strings. Names fill ScenarioList, and the name-value pairs are kept for lookups. A selection is
 * stored by name, but SelectedScenario returns the paired value. Ok and Yes close the dialog
 * normally, No and Cancel close it marked as cancelled, and Closed is raised once on close with
 * that flag.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using SimDesigner.Resources;

namespace SimDesigner.ViewModels
{
    public class SelectOfflinePackageScenarioViewModel : ViewModelBase
    {
        private bool canceled;

        public bool Canceled
        {
            get { return canceled; }
        }

        private List<KeyValuePair<string, string>> offlineList = new List<KeyValuePair<string, string>>();
        private List<string> scenarioList = new List<string>();
        public SelectOfflinePackageScenarioViewModel(List<string> offlinePackageScenarioList)
        {
            this.DisplayName = Localization.PatchScenarioToTheme(Application.WindowTitle_SelectOfflinePackage);
            foreach (var item in offlinePackageScenarioList)
            {
                // Only the first two parts are used; an entry without a ';' throws on param[1].
                string[] param = item.Split(';');
                offlineList.Add(new KeyValuePair<string, string>(param[0], param[1]));
                ScenarioList.Add(param[0]);
            }
        }

        public List<string> ScenarioList
        {
            get { return scenarioList; }
            set
            {
                if (scenarioList == value)
                    return;
                scenarioList = value;
                NotifyOfPropertyChange(() => ScenarioList);
            }
        }

        public bool ItemIsSelected
        {
            get { return !string.IsNullOrEmpty(selectedScenario); }
        }

        string selectedScenario;
        /// <summary>
        /// The setter takes a name, while the getter returns the value paired with that name, or an
        /// empty string if none matches. For example, with the entry "A;x", setting "A" makes the
        /// getter return "x".
        /// </summary>
        public string SelectedScenario
        {
            get
            {
                foreach (var item in offlineList)
                {
                    if (item.Key == selectedScenario)
                        return item.Value;
                }
                return "";
            }
            set
            {
                if (selectedScenario == value)
                    return;
                selectedScenario = value;
                NotifyOfPropertyChange(() => SelectedScenario);
                NotifyOfPropertyChange(() => ItemIsSelected);
            }
        }

        /// <summary>
        /// Looks the name up again from the selected value. If several entries share that value,
        /// the first matching name is returned.
        /// </summary>
        public string SelectedScenarioName
        {
            get
            {
                foreach (var item in offlineList)
                {
                    if (item.Value == SelectedScenario)
                        return item.Key;
                }
                return "";
            }
        }

        public void Ok()
        {
            TryCloseAsync();
        }

        public void Yes()
        {
            TryCloseAsync();
        }

        public void No()
        {
            canceled = true;
            TryCloseAsync();
        }

        public void Cancel()
        {
            canceled = true;
            TryCloseAsync();
        }

        public ClosedEventHandler Closed { get; set; }

        /// <summary>
        /// Closed is called only when the screen is really closing, and is then cleared so it
        /// cannot fire a second time.
        /// </summary>
        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            if (close && Closed != null)
                Closed(this, Canceled);

            Closed = null;
            return base.OnDeactivateAsync(close, cancellationToken);
        }
    }
}
