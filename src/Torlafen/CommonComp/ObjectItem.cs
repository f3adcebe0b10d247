using Torlafen.Kernel;

namespace Torlafen.CommonComp
{
    /// <summary>An entry of a dictionary combo or tag list: the value (an enum's number) and its text.</summary>
    public class ObjectItem : ITagListItem
    {
        public ObjectItem(int value, string name)
        {
            TagValue = value;
            TagName = name;
        }

        public int TagValue { get; private set; }

        public string TagName { get; private set; }

        public override string ToString()
        {
            return TagName;
        }
    }
}
