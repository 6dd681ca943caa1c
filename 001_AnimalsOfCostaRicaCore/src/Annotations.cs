using System;

namespace AnimalsOfCostaRica.Core.Annotations
{
    /// <summary>
    /// Marks a symbol as used through reflection or bindings, so code analysis does not report it
    /// as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags)
        {
            TargetFlags = targetFlags;
        }

        public ImplicitUseTargetFlags TargetFlags { get; }
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Itself = 1,
        Members = 2,
        /// <summary>
        /// The symbol and all its members.
        /// </summary>
        WithMembers = Itself | Members
    }
}
