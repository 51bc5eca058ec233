/*
 * Model contract holding a title, a subtitle and a list of LinkedItem entries, with a clear
 * method.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface ILinkedItemModelInspector
    {
        List<LinkedItem> Items { get; set; }

        string Subtitle { get; set; }

        string Title { get; set; }

        void clear();
    }
}
