/*
 * A DataGrid that keeps its column sort arrows matching the sort held by its items source, moving
 * its change handler whenever that source is replaced.
 */
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace BraleRa.Wpf.Views.CustomControls;

public class CustomDataGridControl : DataGrid 
{

    protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
    {
        base.OnItemsSourceChanged(oldValue, newValue);
        // Unsubscribing the old source stops a replaced collection from still setting this grid's
        // sort arrows.
        if (oldValue is INotifyCollectionChanged oldCollection)
        {
            oldCollection.CollectionChanged -= View_CollectionChanged;
        }
        if (newValue is INotifyCollectionChanged newCollection)
        {
            newCollection.CollectionChanged += View_CollectionChanged;
        }
    }

    private void View_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (sender is ICollectionView view)
        {
            // Only the last sort description counts; the column whose SortMemberPath equals its
            // property name gets that direction.
            var sd = view.SortDescriptions.LastOrDefault();
            var col = Columns.FirstOrDefault(x => x.SortMemberPath == sd.PropertyName);
            if (col != null) col.SortDirection = sd.Direction;
        }
    }
}
