/*
 * Wraps one user record behind a single read-write data property, with the backing field hidden
 * from debugger views.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class ZooplaCoUkUser
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ZooplaCoUkUserData _data;

        public ZooplaCoUkUserData data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }
    }
}
