/*
 * Code-behind for a WPF control that responds to a CheckBox binding target update by scheduling a
 * redraw and layout of that CheckBox.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using CoreUtils;
using BraleRa.Domain;
using MapperUtils;
using Prism.Events;
using BraleRa.Wpf.Services;
using BraleRa.Common;
using BraleRa.Domain.StructureModels;

namespace BraleRa.Wpf.Views.BOMEditorViewsAndUserControls
{
    public partial class Sheeting
    {
        public Sheeting()
        {
            InitializeComponent();
            var devMode = DesignerProperties.GetIsInDesignMode(this);
        }

        private void CheckBoxOnTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // The handler must be wired only to CheckBox elements, since any other sender fails
            // this cast.
            var checkBoxItem = (CheckBox) sender;
            // BeginInvoke defers the invalidate and layout calls until the dispatcher processes
            // its queue, after the binding update completes.
            checkBoxItem.Dispatcher.BeginInvoke(() =>
            {
                checkBoxItem.InvalidateVisual();
                checkBoxItem.UpdateLayout();
            });
        }
    }
}
