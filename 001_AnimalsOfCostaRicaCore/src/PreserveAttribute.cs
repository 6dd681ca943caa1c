using System;

namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// Tells the linker to keep the marked type; AllMembers keeps every member as well.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }
}
