/*
 * Opens the fortune wheel, or shows a message while visiting a friend, and saves and restores the
 * button's position, y rotation and sprite depth in PlayerPrefs keys built from
 * "GanjaFarm_WheelData_Wheel_".
 */
using UnityEngine;

[AddComponentMenu("GanjaFarm/Buttons/Open Wheel")]
public class ButtonOpenWheel : MonoBehaviour
{
    [SerializeField]
    private UISprite sprite; // for setting native depth

    private string machineName = "Wheel";


    void Start()
    {
        LoadWheelData();
    }

    private void OnClick()
    {
        if (GameController.GetGameDataController().IsOnFriend)
        {
            GameController.DisplayOnScreenMessage("Fortune Wheel", transform.position.x, transform.position.y);
        }
        else
        {
            GameController.GridMovement.DisableTouchesCount();

            GFUtil.ShowFortuneWheel();
        }
    }

    public void LoadWheelData()
    {
        string prefPrefix = "GanjaFarm_WheelData_" + machineName + "_";
        int positionX = PlayerPrefs.GetInt(prefPrefix + "positionX", -1);
        int positionY = PlayerPrefs.GetInt(prefPrefix + "positionY", -1);
        int rotationY = PlayerPrefs.GetInt(prefPrefix + "rotationY", -1);
        // The depth defaults to 250 when nothing is saved and is applied only when it is above 0.
        int savedDepth = PlayerPrefs.GetInt(prefPrefix + "depth", 250);

        if (savedDepth > 0)
        {
            this.sprite.depth = savedDepth;
        }

        // -1 marks a missing key, so the position is restored only when all three values were
        // saved.
        if ((positionX != -1) && (positionY != -1) && (rotationY != -1))
        {
            // Going through Vector2 sets the local z to 0.
            gameObject.transform.localPosition = (Vector2)new Vector2((float)positionX, (float)positionY);
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, rotationY, 0));
        }
    }

    public void SaveWheelData()
    {
        string prefPrefix = "GanjaFarm_WheelData_" + machineName + "_";
        PlayerPrefs.SetInt(prefPrefix + "positionX", (int)gameObject.transform.localPosition.x);
        PlayerPrefs.SetInt(prefPrefix + "positionY", (int)gameObject.transform.localPosition.y);
        // The depth is saved only when a sprite is assigned; position and rotation are always
        // saved.
        if (this.sprite != null)
        {
            PlayerPrefs.SetInt(prefPrefix + "depth", this.sprite.depth);
        }
        PlayerPrefs.SetInt(prefPrefix + "rotationY", (int)gameObject.transform.eulerAngles.y);
    }
}
