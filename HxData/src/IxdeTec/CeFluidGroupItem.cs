using Fluids;

namespace IxdeTec
{
    /// <summary>
    /// A fluid's CE group as the fluid dialogs list it. Equality uses the group only, so an item
    /// also equals the bare CeFluidGroup, which lets a list select the item by its group.
    /// </summary>
    public class CeFluidGroupItem
    {
        public CeFluidGroupItem(CeFluidGroup ceFluidGroup)
        {
            CeFluidGroup = ceFluidGroup;
        }

        public CeFluidGroup CeFluidGroup { get; private set; }

        public override bool Equals(object obj)
        {
            CeFluidGroupItem other = obj as CeFluidGroupItem;
            if (other != null)
                return CeFluidGroup == other.CeFluidGroup;
            if (obj is CeFluidGroup)
                return CeFluidGroup == (CeFluidGroup)obj;
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return CeFluidGroup.GetHashCode();
        }

        public override string ToString()
        {
            return CeFluidGroup.ToString();
        }
    }
}
