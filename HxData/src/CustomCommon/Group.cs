/*
 * Serializable holder for a grouping definition: a name, the member to group by, and the members
 * to display and to use as value; it only stores these strings and checks none of them.
 */
using System;
using System.Windows.Forms;

namespace CustomCommon
{
    [Serializable]
    public class Group
    {
        private string groupName;
        private string groupByMember;
        private string groupByDisplayMember;
        private string groupByValueMember;
        
        /// <summary>
        /// Leaves every field null until the setters run.
        /// </summary>
        public Group()
        {
        }
        
        public Group(string name, string groupBy, string displayMember, string valueMember)
        {
            Name = name;
            GroupBy = groupBy;
            DisplayMember = displayMember;
            ValueMember = valueMember;
        }
        
        /// <summary>
        /// Uses one member for all three roles: Group("Area", "Region") sets GroupBy, DisplayMember
        /// and ValueMember all to "Region".
        /// </summary>
        public Group(string name, string groupBy)
            : this(name, groupBy, groupBy, groupBy)
        {
        }
        
        public string Name
        {
            get { return groupName; }
            set { groupName = value; }
        }

        public string GroupBy
        {
            get { return groupByMember; }
            set { groupByMember = value; }
        }

        public string DisplayMember
        {
            get { return groupByDisplayMember; }
            set { groupByDisplayMember = value; }
        }

        public string ValueMember
        {
            get { return groupByValueMember; }
            set { groupByValueMember = value; }
        }
    }
}
