/*
 * Describes one tab: a header of any object type, a name, and content held in a Lazy, so the
 * UserControl is only created when its Value is first read.
 */
using BraleRa.Wpf.Infrastructure.Base;
using System;
using System.Windows.Controls;

namespace BraleRa.Wpf.Model
{
    public class TabItemModel : BaseModel
    {
        private object _header;
        private Lazy<UserControl> _contentUserControl;
        private string _name;

        public object Header
        {
            get { return _header; }
            set { SetProperty(ref _header, value); }
        }

        public Lazy<UserControl> ContentUserControl
        {
            get { return _contentUserControl; }
            set { SetProperty(ref _contentUserControl, value); }
        }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
    }
}
