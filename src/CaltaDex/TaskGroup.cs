/*
 * Declares TaskGroup, five categories running from Text to Title.
 */
namespace CaltaDex
{
    public enum TaskGroup
    {
        Text,
        System,
        Sound,
        Voice,
        Title
    }
}
