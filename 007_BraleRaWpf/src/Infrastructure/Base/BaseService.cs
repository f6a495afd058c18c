using Prism.Mvvm;

namespace BraleRa.Wpf.Infrastructure.Base
{
    /// <summary>
    /// Base class for all the Services (Services that provide some form of Data to ViewModels)
    /// </summary>
    public class BaseService : BaseObservableObject
    {

    }
}
