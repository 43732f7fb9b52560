using UnityEngine;

namespace GARTADOR.Assets.Scripts.CollectibleControl
{
    /// <summary>
    /// Attaching this component has no runtime effect, since Start and Update are both empty.
    /// </summary>
    public class Collectible : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
