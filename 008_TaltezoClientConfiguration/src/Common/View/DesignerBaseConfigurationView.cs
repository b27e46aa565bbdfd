using System;
using System.ComponentModel;
using Taltezo.HmiLib.VesselShape.Model;


namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Dummy class to be used internally by designer.
    /// </summary>
    internal class DesignerBaseConfigurationView : BaseConfigurationView
    {
        /// <summary>
        /// Gives the designer a type it can create. UpdateCache does nothing, because no drawing
        /// cache is needed at design time.
        /// </summary>
        public DesignerBaseConfigurationView()
            : base()
        { }
        public override void UpdateCache()
        {
        }
    }

    /// <summary>
    /// TypeDescriptor is used to to inject object of DesignerBaseConfigurationView in place of BaseConfigurationView during design.
    /// This makes the declared properties visible in the Design-time shortcut window, but does not provide the means of changeing the 
    /// declared type to DesignerBaseConfigurationView without reflection.
    /// </summary>
    internal class DesignerBaseConfigurationViewProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Wraps the existing provider for BaseConfigurationView, so every query that is not
        /// overridden below passes through unchanged.
        /// </summary>
        public DesignerBaseConfigurationViewProvider()
            : base(TypeDescriptor.GetProvider(typeof(BaseConfigurationView)))
        { }

        /// <summary>
        /// Ensures DesignerBaseConfigurationView is used instead
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public override Type GetReflectionType(Type objectType, Object instance)
        {
            // Only BaseConfigurationView is redirected. Every other type keeps its normal
            // reflection type.
            if (objectType == typeof(BaseConfigurationView))
                return typeof(DesignerBaseConfigurationView);
            return base.GetReflectionType(objectType, instance);
        }
        /// <summary>
        /// Ensures DesignerBaseConfigurationView is used instead
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="objectType"></param>
        /// <param name="argTypes"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public override Object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, Object[] args)
        {
            // Swaps the type before delegating, so the base provider creates a
            // DesignerBaseConfigurationView with the same constructor arguments.
            if (objectType == typeof(BaseConfigurationView))
                objectType = typeof(DesignerBaseConfigurationView);
            return base.CreateInstance(provider, objectType, argTypes, args);
        }
    }

}
