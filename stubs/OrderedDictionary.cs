/*
 * Stand-in for the mattmc3.dotmore collections library, which no registry serves. The game's
 * files import its namespace but call nothing in it.
 */
namespace mattmc3.dotmore.Collections.Generic
{
    public class CollectionsPlaceholder { }
}
