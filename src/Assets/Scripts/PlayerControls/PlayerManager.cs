/*
 * Turns player input into game-state calls each frame. Update finds the GameStateController if
 * Start did not, and does nothing while the game is paused. Otherwise it casts a ray from the main
 * camera through the cursor for clicks and handles the notepad, menu and pause keys. A left click
 * on a layer-6 object calls InspectObject on its EvidenceInfo. A right click raises OnTouchedItem
 * with that EvidenceInfo.
 */
using System;
using UnityEngine;

namespace GARTADOR.Assets.Scripts.PlayerControls
{
    public class PlayerManager : MonoBehaviour
    {
        public KeyCode notepad_key = KeyCode.N;
        public KeyCode menu_key = KeyCode.Escape;
        public KeyCode pause_key = KeyCode.P;

        public int layerMask;
        /// <summary>
        /// Bit mask that selects layer 6 only: 1 &lt;&lt; 6 equals 64. Both raycasts filter with
        /// it.
        /// </summary>
        private int mask = 1 << 6;

        Ray ray;

        public LayerMask ItemMask;

        public event EventHandler<EvidenceInfo> OnTouchedItem;

        private GameStateController _GSC_;

        // Start is called before the first frame update
        void Start()
        {
            _GSC_ = FindObjectOfType<GameStateController>();
        }

        // Update is called once per frame
        void Update()
        {
            if(_GSC_ == null)
            {
                _GSC_ = FindObjectOfType<GameStateController>();
                if(_GSC_ == null)
                {
                    Debug.LogError("could not find GSC Object");
                    return;
                }
            }
            
            // This pause check runs before the key checks, so while paused the pause key is not
            // read here either.
            if (_GSC_.GetGamePaused())
            {
                return;
            }
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            CheckRayCast(ray);

            // Because of the else-if chain, at most one key acts per frame, and the notepad key
            // wins if several go down together.
            if (Input.GetKeyDown(notepad_key))
            {
                Debug.Log("I should open the notepad");
                _GSC_.ToggleNotepad();
            }
            else if(Input.GetKeyDown(menu_key))
            {
                Debug.Log("I should open the menu");
                _GSC_.ToggleMenu();
            }
            else if(Input.GetKeyDown(pause_key))
            {
                _GSC_.PauseGame();
            }
        }

        public void CheckRayCast(Ray ray)
        {
            if (_GSC_.GetGamePaused())
            {
                return;
            }
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit raycastHit;
                if (Physics.Raycast(ray, out raycastHit, Mathf.Infinity, mask))
                {
                    var item = raycastHit.transform.gameObject;
                    if (item != null)
                    {
                        item.GetComponent<EvidenceInfo>().InspectObject();
                    }

                }
            }
            else if (Input.GetMouseButtonDown(1))
            {
                RaycastHit raycastHit;
                if (Physics.Raycast(ray, out raycastHit, Mathf.Infinity, mask))
                {
                    var item = raycastHit.transform.gameObject;

                    if (item != null)
                    {
                        var evidence = item.GetComponent<EvidenceInfo>();
                        OnTouchedItem?.Invoke(this, evidence);
                    }
                }
            }
        }
    }
}
