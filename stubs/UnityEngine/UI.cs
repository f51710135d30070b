// Stand-in for the engine's own UI namespace, which two scripts import and neither uses.
namespace UnityEngine.UI
{
    public partial class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
