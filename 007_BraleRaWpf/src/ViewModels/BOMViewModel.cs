/*
 * Holds a bill-of-materials view model and an assembly view model side by side. Both come from the
 * Prism container when this view model is built, and both are disposed when it is disposed.
 */
using BraleRa.Wpf.Infrastructure.Base;
using Prism.Ioc;

namespace BraleRa.Wpf.ViewModels;

public class BOMViewModel : BaseViewModel
{
    private BillOfMaterialsViewModel _billOfMaterials;
    private AssemblyViewModel _assembly;
    
    public BOMViewModel()
    {
        BillOfMaterials = Prism.Ioc.ContainerLocator.Container.Resolve<BillOfMaterialsViewModel>();
        Assembly = Prism.Ioc.ContainerLocator.Container.Resolve<AssemblyViewModel>();
    }

    public BillOfMaterialsViewModel BillOfMaterials
    {
        get => _billOfMaterials;
        set => SetProperty(ref _billOfMaterials, value);
    }
    
    public AssemblyViewModel Assembly
    {
        get => _assembly;
        set => SetProperty(ref _assembly, value);
    }
    public override void Dispose()
    {
        // The children are disposed before their references are cleared and before base cleanup
        // runs.
        BillOfMaterials?.Dispose();
        Assembly?.Dispose();
        
        BillOfMaterials = null;
        Assembly = null;
        
        base.Dispose();
    }
}
