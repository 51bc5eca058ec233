/*
 * Model contract over an ItemErrorContainer: split takes a list of ItemErrorDto, refresh sits
 * beside a read-only needsToRefresh flag, and two settable flags record being done with items and
 * moving forward.
 */
using System.Collections.Generic;
using Shared.MivaLin.Views;

namespace Shared
{
    public interface IOnlineItemErrorsMobelInspector
    {
        bool DoneWithItems { get; set; }

        ItemErrorContainer container { get; }

        bool needsToRefresh { get; }

        void refresh();

        bool shouldMoveForeward { get; set; }

        void split(List<ItemErrorDto> items);
    }
}
