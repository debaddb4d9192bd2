/*
 * Each of the three attributes treats the text it is built with as a key into the project's
 * resources and returns the looked-up string in its place, so descriptions, display names and
 * categories come from Properties.Resources.
 */
using System.ComponentModel;

namespace TabManager.Attribute
{
    class ResourcesDescriptionAttribute : DescriptionAttribute
    {
        public ResourcesDescriptionAttribute(string description) : base(description)
        {
        }

        /// <summary>
        /// ResourceManager.GetString returns null for a key it does not hold, so an unmatched key
        /// yields null rather than the key text.
        /// </summary>
        public override string Description => Properties.Resources.ResourceManager.GetString(base.Description);
    }

    class ResourcesDisplayNameAttribute : DisplayNameAttribute
    {
        public ResourcesDisplayNameAttribute(string displayName) : base(displayName)
        {
        }

        public override string DisplayName => Properties.Resources.ResourceManager.GetString(base.DisplayName);
    }

    class ResourcesCategoryAttribute : CategoryAttribute
    {
        public ResourcesCategoryAttribute(string category) : base(category)
        {
        }

        protected override string GetLocalizedString(string value) => Properties.Resources.ResourceManager.GetString(value);
    }
}
