/*
 * Progress overlay that shows with an optional title, can change its title, hides, and has a
 * timeout in seconds.
 */
using System;

namespace Shared
{
    public interface IHud
    {
        void Hide();

        int SecondsForTimeOut { set; get; }

        void SetTitle(String title);

        void Show(String title = "");
    }
}
