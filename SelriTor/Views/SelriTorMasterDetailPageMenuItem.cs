using System;

namespace SelriTor.Views
{
    /// <summary>
    /// One entry of the side menu: its text, its icon and the page it opens.
    /// </summary>
    public class SelriTorMasterDetailPageMenuItem
    {
        public string Title { get; set; }

        public string Icon { get; set; }

        public Type TargetType { get; set; }
    }
}
