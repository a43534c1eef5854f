/*
 * Empty class with no members; it defines only the type name.
 */
namespace RedArena
{
    public class BasedListItemView
    {
    }
}
