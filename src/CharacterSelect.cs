/*
 * Runs a three-character carousel in which the selected character sits at x = 0 with its
 * neighbours at -10 and 10, and the selection is saved under "curCharacterID" in PlayerPrefs. A
 * mouse release in a band around the drawn buttons picks the previous or next character. Update
 * then slides every transform at 10 units per second until the new selection reaches the centre,
 * and snaps all three to their slots.
 */
using UnityEngine;

public class CharacterSelect : MonoBehaviour {

   public Transform[]    characterTransforms;
   public GUISkin        next;
   public GUISkin        prev;

   public float          button_h;
   public float          tap_h;

   private int           characterID;  // 0, 1, 2
   private int           moving;       // 0: stop, -1: moving to left, 1: moving to right

   void Start()
   {
      characterTransforms[0].gameObject.GetComponent<Animation>()["twerking_split"].speed = 0.7f;      
      characterTransforms[1].gameObject.GetComponent<Animation>()["Nicki_twerking1"].speed = 0.7f;      
      characterTransforms[2].gameObject.GetComponent<Animation>()["mscat_twerking"].speed = 0.7f;      

      characterTransforms[0].gameObject.GetComponent<Animation>()["twerking_long"].speed = 0.7f;      
      characterTransforms[1].gameObject.GetComponent<Animation>()["Nicki_twerking2"].speed = 0.7f;      
      characterTransforms[2].gameObject.GetComponent<Animation>()["mscat_sport"].speed = 0.7f; 

      this.characterID = PlayerPrefs.GetInt("curCharacterID", 1);

      // Places the previous, selected and next characters in slots 0, 1 and 2. For example, ID 1
      // puts character 0 at -10, 1 at 0 and 2 at 10.
      setPosition((characterID + 2) % 3, 0);
      setPosition(characterID, 1);
      setPosition((characterID + 1) % 3, 2);
   }

   void Update()
   {
      if (this.moving != 0)
      {
         for (int i = 0; i < this.characterTransforms.Length; ++i)
         {
            Vector3 vec = this.characterTransforms[i].localPosition;
            vec.x += this.moving * 10 * Time.deltaTime;
            this.characterTransforms[i].localPosition = vec;
         }

         // Stops once the selected character is within one frame's step of x = 0, then snaps to
         // exact slots so drift cannot build up.
         if (Mathf.Abs(this.characterTransforms[this.characterID].localPosition.x) < 10f * Time.deltaTime)
         {
            setPosition((characterID + 2) % 3, 0);
            setPosition(characterID, 1);
            setPosition((characterID + 1) % 3, 2);

            this.moving = 0;
         }
      }

      Vector3 mPosition = Input.mousePosition;

      // Mouse y counts up from the bottom, but GUI y counts down from the top. The button centre,
      // button_h + 0.04 from the top, is therefore 1 - button_h - 0.04 from the bottom, and the
      // band spans tap_h around it.
      if (this.moving == 0 && Input.GetMouseButtonUp(0) && mPosition.y > Screen.height * (1 - button_h - 0.04f - tap_h / 2) && mPosition.y < Screen.height * (1 - button_h - 0.04f + tap_h / 2))
      {
         if (mPosition.x < Screen.width * 0.3f)
         {
            // (ID + 2) % 3 steps back with wrap, so 0 becomes 2. Moving right brings the previous
            // character in from x = -10.
            this.characterID = (this.characterID + 2) % 3;
            this.moving = 1;
         }
         if (mPosition.x > Screen.width * 0.7f)
         {
            this.characterID = (this.characterID + 1) % 3;
            this.moving = -1;
         }

         PlayerPrefs.SetInt("curCharacterID", this.characterID);
         PlayerPrefs.Save();
      }
   }

   void OnGUI() 
   {
      if (GameStateManager.m_bShowInviteView == false)
      {
      GUI.skin = prev;
      GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * button_h ,Screen.width * 0.06f, Screen.height *0.08f), string.Empty);

      GUI.skin = next;
      GUI.Button(new Rect(Screen.width * 0.89f, Screen.height * button_h ,Screen.width * 0.06f, Screen.height *0.08f), string.Empty);
      }
    }

   void setPosition(int cIndex, int pIndex)
   {
      Vector3 pos = this.characterTransforms[cIndex].localPosition;
      // Slots 0, 1 and 2 map to x = -10, 0 and 10.
      pos.x = (pIndex - 1) * 10;
      this.characterTransforms[cIndex].localPosition = pos;
   }
}
