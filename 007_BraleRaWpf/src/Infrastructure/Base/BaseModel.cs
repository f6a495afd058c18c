/*
 * Base for the row models, adding a shallow Clone to the change notice and validation it inherits.
 */
using System;
using System.Runtime.CompilerServices;
using Prism.Commands;
using Prism.Mvvm;

namespace BraleRa.Wpf.Infrastructure.Base
{
    /// <summary>
    /// Base class for all Models. Copy functionality is available in this class.
    /// </summary>
    public class BaseModel : BaseObservableObject, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseModel" /> class.
        /// </summary>
        public BaseModel() { }

        /// <summary>
        /// Creates a shallow copy of the current instance.
        /// </summary>
        public virtual object Clone()
        {
            // MemberwiseClone copies field references, so a clone shares lists such as Punch, the
            // error dictionary and event subscribers with its source.
            return this.MemberwiseClone();
        }
    }
}
