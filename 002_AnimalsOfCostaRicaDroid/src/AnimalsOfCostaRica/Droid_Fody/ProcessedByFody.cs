/*
 * Declares a class whose only members are two internal version-string constants.
 */
namespace AnimalsOfCostaRica.Droid_Fody
{
    class ProcessedByFody
    {
        #region Static Fields

        internal const string FodyVersion = "6.1.1.0";
        internal const string Realm = "4.3.0.0";
        
        #endregion

    }
}
