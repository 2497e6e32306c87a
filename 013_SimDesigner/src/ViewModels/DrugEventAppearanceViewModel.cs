/*
 * Lets the user edit how a drug event's administration routes appear, and saves the concentrations
 * they set. Wrap runs from the constructor and builds one item per drug admin that has a route,
 * loading any concentration stored in the scenario. When an item's default route changes, the view
 * is told that DefaultSimPadName changed. Save calls Unwrap, which checks the routes and, only if
 * they pass, writes each route's concentration back to the scenario.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Caliburn.Micro;
using DrugLib;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
    public class DrugEventAppearanceViewModel : EventAppearanceViewModelBase
    {
        /// <summary>
        /// May be null, in which case Items stays empty, ShowIsSimpleDrug is false and Save
        /// succeeds without writing anything.
        /// </summary>
        private DrugEventType e;

        public DrugEventAppearanceViewModel(DrugEventType e)
        {
            this.e = e;
            Wrap();
        }

        public DrugEventType ViewItem
        {
            get
            {
                return e;
            }
        }

        public List<DrugEventAppearanceItem> Items { get; private set; }

        public string DefaultSimPadName
        {
            get
            {
                // If several items are marked default, only the first one is read or written.
                var item = Items.FirstOrDefault(i => i.IsDefault);
                if(item != null)
                {
                    return item.Admin.VSIITmpDisplayName;   
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                var item = Items.FirstOrDefault(i => i.IsDefault);
                if(item != null)
                {
                    item.Admin.VSIITmpDisplayName = value;
                }
            }
        }

        public bool ShowIsSimpleDrug
        {
            get
            {
                // False for null events and for any event whose id begins with the stop prefix.
                return this.e != null &&
                    !this.e.Id.StartsWith("Zalrevel.Drug.Stop");
            }
        }

        /// <summary>
        /// Clears the default flag on every item except the one given, so the given item can be the
        /// only default.
        /// </summary>
        public void UnsetIsDefaultForAllOtherItems(DrugEventAppearanceItem item)
        {
            foreach(var item2 in this.Items)
            {
                if(item2 != item)
                {
                    if(item2.IsDefault)
                    {
                        item2.IsDefault = false;
                    }
                }
            }
        }

        protected void Wrap()
        {
            Items = new List<DrugEventAppearanceItem>();
            if(this.e != null)
            {
                // If the drug is not found, Items stays empty, and Save will then report that no
                // route exists.
                var drug = ConditionFacade.FindDrug(this.e.Id);
                if(drug != null)
                {
                    EventLibrary.InitializeDrugAdmins(this.e);

                    this.e.DrugAdminCol.Apply(a => {
                        // Admins without a route get no item.
                        if(!string.IsNullOrEmpty(a.RouteEnumId))
                        {
                            double concentration = Globals.Shell.GetScenario().GetDrugConcentration(this.e.Id, a.RouteEnumId);
                            // NaN means the scenario holds no stored value, so the admin keeps its
                            // current concentration.
                            if(!double.IsNaN(concentration)) { 
                                a.Concentration.ConcentrationValue = concentration;
                            }
                            var item = new DrugEventAppearanceItem(this, drug, a);
                            item.OnDefaultRouteChanged += () => {
                                this.NotifyOfPropertyChange(() => this.DefaultSimPadName);
                            };
                            Items.Add(item);
                        }
                    });
                }
            }
        }

        protected string Unwrap()
        {
            var error = string.Empty;
            if(this.e != null)
            {
                // Only one of the two errors can occur: for example, two enabled items with no
                // default give the preselected-route error.
                if(Items.Any(i => i.IsEnabled))
                {
                    if(!Items.Any(i => i.IsEnabled && i.IsDefault))
                    {
                        error += Resources.Application.EventAppearanceViewModel_MustBeAtLeastOnePreselectedRouteAmongEnabled;
                    }
                }
                else
                {
                    error += Resources.Application.EventAppearanceViewModel_NeedAtLeatOneRoute;
                }

                // エラーがなければ保存する
                if (string.IsNullOrEmpty(error))
                {
                    // Writes every admin that has a route and a concentration, including routes
                    // that are not enabled.
                    this.e.DrugAdminCol.Apply(a =>
                    {
                        if(!string.IsNullOrEmpty(a.RouteEnumId) && a.Concentration != null)
                        {
                            Globals.Shell.GetScenario().SetDrugConcentration(e.Id, a.RouteEnumId, a.Concentration.ConcentrationValue);
                        }
                    });
                }
            }
            return error;
        }

        public override bool Save(out string error)
        {
            error = Unwrap() ;
            return string.IsNullOrEmpty(error);
        }
    }

}
