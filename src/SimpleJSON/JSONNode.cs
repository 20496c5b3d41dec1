using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
    /// <summary>
    /// Base of every JSON node. A plain node holds nothing: reads give nothing, writes are dropped;
    /// the kinds of node override what they hold.
    /// </summary>
    public class JSONNode
    {
        public virtual JSONNode this[int aIndex]
        {
            get { return null; }
            set { }
        }

        public virtual JSONNode this[string aKey]
        {
            get { return null; }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode aNode)
        {
            return aNode;
        }

        public virtual IEnumerable<JSONNode> Children
        {
            get { yield break; }
        }

        public override string ToString()
        {
            return ToString(string.Empty);
        }

        public virtual string ToString(string aPrefix)
        {
            return "null";
        }

        public virtual string ToJSON(int prefix)
        {
            return "null";
        }

        public virtual void Serialize(BinaryWriter aWriter)
        {
        }
    }
}
