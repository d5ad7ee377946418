// Stand-in for netDxf's table objects (layers and text styles): only what SurferBuddy's
// DxfActionObject calls, written from those calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace netDxf.Tables
{
    public class Layer
    {
        public string Name { get; }
        internal AciColor Color;

        public Layer(string name, AciColor color)
        {
            Name = name;
            Color = color;
        }
    }

    /// <summary>
    /// The drawing's layers, and for each the blocks that lie on it.
    /// </summary>
    public class Layers : IEnumerable<Layer>
    {
        private readonly List<Layer> layers = new List<Layer>();
        internal readonly List<Blocks.Block> Blocks = new List<Blocks.Block>();

        internal Layer Get(string name)
        {
            Layer layer = layers.FirstOrDefault(l => string.Equals(l.Name, name, System.StringComparison.OrdinalIgnoreCase));
            if (layer == null)
            {
                layer = new Layer(name, new AciColor(7));
                layers.Add(layer);
            }
            return layer;
        }

        internal void Add(Layer layer)
        {
            layers.RemoveAll(l => string.Equals(l.Name, layer.Name, System.StringComparison.OrdinalIgnoreCase));
            layers.Add(layer);
        }

        public List<DxfObject> GetReferences(string name)
        {
            // Only blocks count as references here, never the entities that lie on the layer,
            // which netDxf also returns.
            return Blocks.Where(b => string.Equals(b.Layer.Name, name, System.StringComparison.OrdinalIgnoreCase)).Cast<DxfObject>().ToList();
        }

        public IEnumerator<Layer> GetEnumerator()
        {
            return layers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public enum FontStyle
    {
        Regular,
        Bold,
        Italic,
    }

    public class TextStyle
    {
        public string FontFamilyName { get; }
        public FontStyle FontStyle { get; }

        public TextStyle(string fontFamilyName, FontStyle fontStyle)
        {
            FontFamilyName = fontFamilyName;
            FontStyle = fontStyle;
        }
    }
}
