/*
 * Resource dictionary code-behind whose handler commits edits in the enclosing DataGridEx.
 */
using System.Windows;
using System;
using Microsoft.Win32;
using SimDesigner.Resources;
using System.Windows.Controls;
using UtilLib;


namespace SimDesigner.Views
{
    public partial class SpecialEventsResources
    {
        public SpecialEventsResources()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Walks up the visual tree from the sender to its DataGridEx and commits the pending edit
        /// at once; with no such ancestor nothing happens.
        /// </summary>
        private void ReferenceChanged(object sender, EventArgs e)
        {
            DataGridEx datagridex = Tools.SearchUpVisualTree<DataGridEx>(sender as FrameworkElement);
            if (datagridex != null)
            {
                datagridex.CommitEdit();
            }
        }
    }
}
