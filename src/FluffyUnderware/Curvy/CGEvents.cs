using System;
using FluffyUnderware.DevTools;
using FluffyUnderware.Curvy.Generator;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    #region CG Events

    /// <summary>
    /// Data being sent as CGEvent parameter
    /// </summary>
    public class CurvyCGEventArgs : EventArgs
    {
        /// <summary>
        /// Object that sent the event
        /// </summary>
        public readonly MonoBehaviour Sender;
        /// <summary>
        /// The generator that this module belongs to
        /// </summary>
        public readonly CurvyGenerator Generator;
        /// <summary>
        /// The module that this event was raised for
        /// </summary>
        public readonly CGModule Module;
    }

    #endregion

    #region Specialized Attributes

    /// <summary>
    /// DataType is readonly, so it can only be assigned in a constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class CGDataReferenceSelectorAttribute : DTPropertyAttribute
    {
        public readonly Type DataType;
    }

    #endregion

    #region CG Attributes

    /// <summary>
    /// This one is not sealed, because CGResourceCollectionManagerAttribute derives from it.
    /// ReadOnly defaults to false.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class CGResourceManagerAttribute : DTPropertyAttribute
    {
        /// <summary>
        /// The name of the resource 
        /// </summary>
        public readonly string ResourceName;
        /// <summary>
        /// Set to true if you want to display and dubplicate name checks
        /// </summary>
        public bool ReadOnly = false;
    }

    /// <summary>
    /// Inherits ResourceName and ReadOnly from its base. ShowCount defaults to true.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class CGResourceCollectionManagerAttribute : CGResourceManagerAttribute
    {
        /// <summary>
        /// Show number of items?
        /// </summary>
        public bool ShowCount = true;
    }

    #endregion
}
