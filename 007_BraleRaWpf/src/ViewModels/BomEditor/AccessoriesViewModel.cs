/*
 * Defines the fixed Accessories tab of the BOM editor by its name and category, with its close
 * icon collapsed so it cannot be closed.
 */
using System.Windows;

using BraleRa.Wpf.Enums;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class AccessoriesViewModel : TabItemBaseViewModel
{
	public override string Name => "Accessories";
	public override BomEditorTabs BomEditorTabCategory => BomEditorTabs.Accessories;
	public override Visibility CloseIcon => Visibility.Collapsed;
}
