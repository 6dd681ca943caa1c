/*
 * Carries no data; its type alone signals updated content.
 */
namespace AnimalsOfCostaRica.Core.Messages
{
    public class ContentUpdatedMessage
    {

    }
}
