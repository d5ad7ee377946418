// Stand-in for netDxf's block: only what SurferBuddy's DxfActionObject calls.
using System.Collections.Generic;

namespace netDxf.Blocks
{
    /// <summary>
    /// A named group of entities on a layer; the model space is one.
    /// </summary>
    public class Block : DxfObject
    {
        public string Name { get; }
        public List<Entities.EntityObject> Entities { get; } = new List<Entities.EntityObject>();
        internal Tables.Layer Layer;

        public Block(string name, Tables.Layer layer)
        {
            Name = name;
            Layer = layer;
        }
    }
}
