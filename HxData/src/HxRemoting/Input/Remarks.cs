/*
 * Holds one remark with its initials and item number, each starting empty.
 */
using System;


namespace HxRemoting.Input
{
    [Serializable()]
    public class Remarks
    {
        public string remark = string.Empty;
        public string intials = string.Empty;
        public string itemNumber = string.Empty;
    }
}
