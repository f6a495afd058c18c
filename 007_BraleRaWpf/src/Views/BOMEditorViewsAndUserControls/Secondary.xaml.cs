/*
 * Code-behind for a WPF control whose CheckBox binding-update handler queues a fresh redraw and
 * layout of the sending CheckBox.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using CoreUtils;
using BraleRa.Domain;
using BraleRa.Wpf.Services;
using MapperUtils;
using Prism.Events;
using BraleRa.Common;
using BraleRa.Domain.StructureModels;

namespace BraleRa.Wpf.Views.BOMEditorViewsAndUserControls
{
    public partial class Secondary
    {
        public Secondary()
        {
            InitializeComponent();
            var devMode = DesignerProperties.GetIsInDesignMode(this);
        }

        private void CheckBoxOnTargetUpdated(object sender, DataTransferEventArgs e)
        {
            // The cast throws InvalidCastException if the handler is attached to anything but a
            // CheckBox.
            var checkBoxItem = (CheckBox) sender;
            // The refresh is queued on the dispatcher instead of running inline, so it happens
            // after this binding-update handler returns.
            checkBoxItem.Dispatcher.BeginInvoke(() =>
            {
                checkBoxItem.InvalidateVisual();
                checkBoxItem.UpdateLayout();
            });
        }
    }
}
