namespace SimpleJSON
{
    /// <summary>
    /// Stands for a node that is not there, handed out by a read past the end of a node. It keeps
    /// the node it came from and holds nothing itself.
    /// </summary>
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;

        public JSONLazyCreator(JSONNode aNode)
        {
            m_Node = aNode;
        }
    }
}
