/*
 * Base for tab view models, each giving its display name, its BomEditorTabs category and its
 * close-icon visibility.
 */
using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Infrastructure.Base;
using System.Windows;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public abstract class TabItemBaseViewModel : BaseViewModel
{
    protected TabItemBaseViewModel()
    {
    }

    public abstract string Name { get; }

    public abstract BomEditorTabs BomEditorTabCategory { get; }

    public abstract Visibility CloseIcon { get; }

}
