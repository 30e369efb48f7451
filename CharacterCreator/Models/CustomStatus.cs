/*
 * Declares CustomStatus, a model class that has no members.
 */
namespace CharacterCreator.Models
{
    public class CustomStatus
    {
    }
}
