namespace AnimalsOfCostaRica.Core
{
    /// <summary>
    /// The level a filter entry belongs to. The values are the type numbers FilterViewModel gives
    /// its entries; 3, the distribution level, has no member of its own.
    /// </summary>
    public enum FilterOptionsPageType
    {
        Clase = 0,
        Ordo = 1,
        Familia = 2
    }
}
