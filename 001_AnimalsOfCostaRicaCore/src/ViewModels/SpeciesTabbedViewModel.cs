namespace AnimalsOfCostaRica.Core.ViewModels
{
    public class SpeciesTabbedViewModel
    {
        /// <summary>
        /// The species name in the current data language, or its Latin name when that is blank.
        /// </summary>
        public string Title { get; }

        public SpeciesTabbedViewModel(Species model)
        {
            Title = ModelHelper.GetNameForCurrentLanguage(model);
        }
    }
}
