/*
 * Bundles four optional lists of item-error DTOs, one per error kind, and reports a single count
 * from them.
 */
using System.Collections.Generic;
using Shared.MivaLin.Model;

namespace Shared.MivaLin.Views
{
    public class ItemErrorContainer
    {
        public List<ItemErrorDto> itemErrorDtos { get; }
        public List<LinkedItemErrorDto> linkedItemErrorDtos { get; }
        public List<OnlineItemErrorDto> onlineItemErrorDtos { get; }
        public List<MarkdownItemErrorDto> markdownItemErrorDtos { get; }

        public ItemErrorContainer(List<ItemErrorDto> itemErrorDtos,
            List<LinkedItemErrorDto> linkedItemErrorDtos,
            List<OnlineItemErrorDto> onlineItemErrorDtos,
            List<MarkdownItemErrorDto> markdownItemErrorDtos)
        {
            this.itemErrorDtos = itemErrorDtos;
            this.linkedItemErrorDtos = linkedItemErrorDtos;
            this.onlineItemErrorDtos = onlineItemErrorDtos;
            this.markdownItemErrorDtos = markdownItemErrorDtos;
        }

        public int count()
        {
            // Returns the Count of the first non-null list in declared order, not a sum. With
            // itemErrorDtos holding 3 and linkedItemErrorDtos holding 5, the result is 3. An empty
            // but non-null earlier list yields 0 and hides the later lists, and all null gives 0.
            return this.itemErrorDtos?.Count ?? this.linkedItemErrorDtos?.Count ?? this.onlineItemErrorDtos?.Count ?? this.markdownItemErrorDtos?.Count ?? 0;
        }
    }
}
