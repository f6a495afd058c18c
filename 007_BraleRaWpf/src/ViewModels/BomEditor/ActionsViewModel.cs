/*
 * Backs the fixed Actions tab, whose Parse and Export commands publish LoadRequestedEvent and
 * ExportRequestedEvent through the Prism event aggregator, with this view model as the payload.
 * The tab does no work itself; it only raises the events, and subscribers elsewhere handle them.
 */
using System.Windows;
using System.Windows.Input;

using BraleRa.Wpf.Enums;
using BraleRa.Wpf.Utilities.BomEditor;

using Prism.Commands;
using Prism.Events;

namespace BraleRa.Wpf.ViewModels.BomEditor;

public class ActionsViewModel : TabItemBaseViewModel
{
	private readonly IEventAggregator _eventAggregator;

	public ActionsViewModel(IEventAggregator eventAggregator)
	{
		_eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

		// Both commands are created once here and exposed through get-only properties.
		ParseCommand = new DelegateCommand<object>(ParseCommandMethod);
		ExportCommand = new DelegateCommand<object>(ExportCommandMethod);
	}

	public ICommand ParseCommand { get; }

	public ICommand ExportCommand { get; }

	public override string Name => "Actions";
	public override BomEditorTabs BomEditorTabCategory => BomEditorTabs.Actions;
	public override Visibility CloseIcon => Visibility.Collapsed;

	/// <summary>
	/// The command parameter is ignored; the event is published the same way whatever the view
	/// passes.
	/// </summary>
	private void ParseCommandMethod(object obj)
	{
		_eventAggregator.GetEvent<LoadRequestedEvent>().Publish(this);
	}

	private void ExportCommandMethod(object obj)
	{
		_eventAggregator.GetEvent<ExportRequestedEvent>().Publish(this);
	}
}
