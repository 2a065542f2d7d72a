/*
 * Carries a MenueModus value as event data, set through the constructor.
 */
using System;

namespace Textbausteine.Klassen
{
    public class MenuEventArgs : EventArgs
    {
        public MenueModus MenueModus;
        public MenuEventArgs(MenueModus menueModus)
        {
            this.MenueModus = menueModus;
        }
    }
}
