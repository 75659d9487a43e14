/*
 * Swaps this object's UI Image to the god picture of the player whose turn it is. It checks every
 * frame, so the picture follows turn changes.
 */
using UnityEngine;

namespace LANRAFEN
{
    public class PictureController : MonoBehaviour
    {

        private Client client;
        public Sprite godFire;
        public Sprite godLight;
        public Sprite godIce;

        // Use this for initialization
        void Start()
        {
            client = Client.instance;
        }

        // Update is called once per frame
        void Update()
        {
            switch (client.turnService.currentPlayerTurn)
            {
                // Player 1 shows fire, 2 ice and 3 light; any other turn value leaves the current
                // sprite unchanged.
                case 1: this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = godFire; break;
                case 2: this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = godIce; break;
                case 3: this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = godLight; break;
            }
        }
    }
}
