/*
 * Manages the scenario's list of handlers. Update swaps a handler for one picked in the browse
 * dialog and renames the response references that pointed at the old one. Edit loads the handler
 * file into the handler editor. Remove refuses while any Handler element in the scenario's XML
 * still names the handler. The list is the scenario's own Handlers collection, so changes made
 * anywhere update IsListEmpty.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.XPath;

namespace SimDesigner.ViewModels
{
    public class HandlerListViewModel : ViewModelBase, IEditViewable, IEditable
    {
        private readonly DataModels.Scenario scenario;

        public HandlerListViewModel(DataModels.Scenario scenario)
        {
            this.scenario = scenario;
            IsEditable = false;
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
            Files.CollectionChanged += delegate { NotifyOfPropertyChange(() => IsListEmpty); };
        }

        #region IEditViewable

        public bool IsOkEnabled { get { return true; } }

        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public IEditViewable Clone()
        {
            throw new NotSupportedException();
        }
        #endregion

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        // IValidatable
        public bool IsValid { get { return true; } }

        //IEditable
        public bool IsEditable { get; set; }

        //Files list
        public ObservableCollection<HandlerType> Files
        {
            get { return scenario.Handlers; }
        }
        public bool IsListEmpty
        {
            get { return Files.Count <= 0; }
        }

        /// <summary>
        /// Anything that is not a HandlerType is ignored. The real work runs in the callback that
        /// the browse dialog calls with the chosen handler h.
        /// </summary>
        public void Update(object o)
        {
            if (o != null && o is HandlerType)
            {
                ResourcesDialogViewModel.HandlersBrowse(Globals.Shell.GetScenario(), h =>
                 {
                     // The ScenarioLoaded event is published before the swap and rename are done.
                     Globals.EventAggregator.PublishOnCurrentThreadAsync(new ApplicationEvents.ScenarioLoaded());

                     // The removal, the addition and the response renames are placed between
                     // PushIgnore and PopIgnore.
                     UndoManager.PushIgnore();
                     scenario.Handlers.Remove(o as HandlerType);
                     Files.Remove(o as HandlerType);
                     scenario.Handlers.Add(h);



                     // Both the full name and the name without its extension are matched; for
                     // example, replacing "Pulse.xml" renames responses that name "Pulse.xml" or
                     // "Pulse" to h.Name.
                     string fileName = (o as HandlerType).Name;
                     string fileNameNoExt = Path.GetFileNameWithoutExtension(fileName);
                     Globals.Shell.GetScenario().UpdateResponses(responses =>
                     {
                         if (responses.HandlerResponse != null)
                         {
                             foreach (HandlerType handler in responses.HandlerResponse.HandlerCol)
                             {
                                 if (fileName == handler.Name || fileNameNoExt == handler.Name)
                                 {
                                     handler.Name = h.Name;
                                 }
                             }
                         }
                     });
                     UndoManager.PopIgnore();
                 });
            }
        }

        /// <summary>
        /// The file is read from handler storage into memory and loaded under its name without the
        /// extension. The editor is shown only when loading returns Ok. A missing file does
        /// nothing, and any exception shows the "can't be opened" message.
        /// </summary>
        public void Edit(object o)
        {
            if (o != null && o is HandlerType)
            {
                string file = (o as HandlerType).Name;
                string filenoext = Path.GetFileNameWithoutExtension(file);
                Stream stream = new MemoryStream();

                try
                {
                    if (Storage.FileExist(file, RootFolder.Handler))
                    {
                        Storage.ReadFile(file, ref stream, RootFolder.Handler);
                        
                        HandlerEditorViewModel editor = new HandlerEditorViewModel();

                        if (editor.LoadHandler(filenoext, stream, true) == Result.Ok)
                        {
                            editor.Show(editor);
                        }
                    }
                }
                catch 
                {
                    Globals.MessageBox(Resources.Application.HandlerListViewModel_TheHandlerCantBeOpened);
                }
            }
        }

        /// <summary>
        /// The whole scenario is turned into XML and searched for Handler elements whose Name
        /// attribute matches the handler. For example, removing "Pulse.xml" while some element has
        /// Name="Pulse" counts as in use, so the message is shown and nothing is removed.
        /// </summary>
        public void Remove(object o)
        {
            if (o != null && o is HandlerType)
            {
                string filename = (o as HandlerType).Name;
                string filenameNoExt = Path.GetFileNameWithoutExtension(filename);
                string searchAttribute = "Name";
                System.Xml.Linq.XDocument doc = Globals.Shell.GetScenario().GetXRoot(Globals.Shell.GetScenario().ScenarioFile.ToXml());
                string searchString = "//Handler";
                bool inUse = false;

                // Each non-comment top-level node runs the query; "//Handler" is an absolute
                // XPath, so each run searches the whole document.
                foreach (System.Xml.Linq.XNode node in doc.Nodes())
                {
                    if (inUse)
                        break;


                    if (node != null && node.NodeType != System.Xml.XmlNodeType.Comment)
                    {
                        System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> el = node.XPathSelectElements(searchString);

                        if (el != null)
                        {
                            foreach (System.Xml.Linq.XElement e in el)
                            {
                                if (inUse)
                                    break;

                                if (e != null && (!string.IsNullOrEmpty(searchAttribute)))
                                {
                                    System.Xml.Linq.XAttribute xAttribute;

                                    if ((xAttribute = e.Attribute(searchAttribute)) != null)
                                        inUse = filename == xAttribute.Value || filenameNoExt == xAttribute.Value;
                                }

                            }
                        }
                    }


                }

                if (inUse)
                {
                    Globals.MessageBox(Resources.Application.HandlerListViewModel_TheHandlerIsInUseCannotRemove);
                }
                else
                {
                    scenario.Handlers.Remove(o as HandlerType);
                    Files.Remove(o as HandlerType);
                }
            }
        }

        public void Add()
        {
            // A null callback means the dialog adds the chosen handler without any swap.
            ResourcesDialogViewModel.HandlersBrowse(Globals.Shell.GetScenario(), null);
        }
    }
}
