/*
 * Holds an ordered list of JSON nodes in which out-of-range reads return a new JSONLazyCreator
 * bound to this array and out-of-range writes append. String keys are ignored, so key-based writes
 * and Add also append. The array renders as compact text, as prefixed multi-line text or as
 * indented JSON, and writes a binary form whose count matches the list length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SimpleJSON
{
    public class JSONArray : JSONNode, IEnumerable
    {
        private List<JSONNode> m_List = new List<JSONNode>();

        public JSONArray()
        {
        }

        public override JSONNode this[int aIndex]
        {
            get
            {
                // Any index outside 0..Count-1, including negatives, gives a fresh JSONLazyCreator
                // instead of throwing.
                if (aIndex < 0 || aIndex >= this.m_List.Count)
                {
                    return new JSONLazyCreator(this);
                }
                return this.m_List[aIndex];
            }
            set
            {
                // Out-of-range writes append rather than placing the value at that index: setting
                // index 5 on a two-element array stores the value at index 2.
                if (aIndex < 0 || aIndex >= this.m_List.Count)
                {
                    this.m_List.Add(value);
                }
                else
                {
                    this.m_List[aIndex] = value;
                }
            }
        }

        /// <summary>
        /// Keys mean nothing to an array: reads always give a fresh JSONLazyCreator and writes
        /// append, discarding the key.
        /// </summary>
        public override JSONNode this[string aKey]
        {
            get
            {
                return new JSONLazyCreator(this);
            }
            set
            {
                this.m_List.Add(value);
            }
        }

        public override int Count
        {
            get
            {
                return this.m_List.Count;
            }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            this.m_List.Add(aItem);
        }

        public override JSONNode Remove(int aIndex)
        {
            // Returns null for a bad index; otherwise removes the element, shifts later ones down
            // and returns the removed node.
            if (aIndex < 0 || aIndex >= this.m_List.Count)
            {
                return null;
            }
            JSONNode node = this.m_List[aIndex];
            this.m_List.RemoveAt(aIndex);
            return node;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            // Returns aNode even when it was absent; List.Remove drops only its first occurrence.
            this.m_List.Remove(aNode);
            return aNode;
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (JSONNode node in this.m_List)
                {
                    yield return node;
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (JSONNode node in this.m_List)
            {
                yield return node;
            }
        }

        public override string ToString()
        {
            string result = "[ ";
            foreach (JSONNode node in this.m_List)
            {
                // The opening "[ " is two characters, so once the first element is written the
                // length exceeds 2 and each later element gets a ", " first.
                if (result.Length > 2)
                {
                    result += ", ";
                }
                result += node.ToString();
            }
            return result + " ]";
        }

        public override string ToString(string aPrefix)
        {
            string result = "[ ";
            foreach (JSONNode node in this.m_List)
            {
                if (result.Length > 3)
                {
                    result += ", ";
                }
                result = result + "\n" + aPrefix + "   ";
                result += node.ToString(aPrefix + "   ");
            }
            return result + "\n" + aPrefix + "]";
        }

        public override string ToJSON(int prefix)
        {
            // Two spaces per level, one level deeper than prefix: prefix 0 gives two spaces and
            // the children render with ToJSON(1).
            string indent = new string(' ', (prefix + 1) * 2);
            string result = "[ ";
            foreach (JSONNode node in this.m_List)
            {
                if (result.Length > 3)
                {
                    result += ", ";
                }
                result = result + "\n" + indent;
                result += node.ToJSON(prefix + 1);
            }
            return result + "\n" + indent + "]";
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            // Layout: the Array tag byte, the count as BinaryWriter's four-byte int, then each
            // element in list order.
            aWriter.Write((byte)JSONBinaryTag.Array);
            aWriter.Write(this.m_List.Count);
            for (int i = 0; i < this.m_List.Count; i++)
            {
                this.m_List[i].Serialize(aWriter);
            }
        }
    }
}
