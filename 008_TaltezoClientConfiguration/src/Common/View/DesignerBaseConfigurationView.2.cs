/*
 * Substitutes a concrete designer-only subclass for BaseConfigurationView when design tools ask
 * about that type. The provider redirects both reflection and instance creation from
 * BaseConfigurationView to DesignerBaseConfigurationView and passes every other type to the
 * provider that was registered for BaseConfigurationView.
 */
using System.ComponentModel;

namespace Taltezo.ClientConfiguration.Common.View
{
    class DesignerBaseConfigurationView : BaseConfigurationView
    {
        public DesignerBaseConfigurationView()
        {

        }

        public override void UpdateCache()
        {
        }
    }

    class DesignerBaseConfigurationViewProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Wraps the existing provider so that any request not intercepted below still reaches the
        /// normal description of BaseConfigurationView.
        /// </summary>
        public DesignerBaseConfigurationViewProvider()
            : base(TypeDescriptor.GetProvider(typeof(BaseConfigurationView)))
        {
        }

        public override System.Type GetReflectionType(System.Type objectType, object instance)
        {
            if (objectType == typeof(BaseConfigurationView))
            {
                return typeof(DesignerBaseConfigurationView);
            }

            return base.GetReflectionType(objectType, instance);
        }

        /// <summary>
        /// Swaps only the exact base type, so requests for other derived views are created as
        /// asked.
        /// </summary>
        public override object CreateInstance(System.IServiceProvider provider, System.Type objectType, System.Type[] argTypes, object[] args)
        {
            if (objectType == typeof(BaseConfigurationView))
            {
                objectType = typeof(DesignerBaseConfigurationView);
            }

            return base.CreateInstance(provider, objectType, argTypes, args);
        }
    }
}
