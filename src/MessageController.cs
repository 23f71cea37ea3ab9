/*
 * Popup window that takes its header, message and okay text from GameController.GlobalLabels.Popup
 * when it starts. It then swaps the okay button for a context button when the text matches known
 * phrases: a speedup button for a "Complete the previous ..." message, and an upgrade button for a
 * "No free slots" header. Each swap hides the okay background. ReWrite replaces the three texts
 * later without running these checks again.
 */
using System;
using UnityEngine;

[AddComponentMenu("GanjaFarm/Controllers/Message Screen")]
public class MessageController : MonoBehaviour
{
	public GameObject popupContainer;

	public UILabel header;

	public UILabel message;

	public UILabel okay;

    public GameObject okayBG;

	public UILabel confirm;

	public UILabel cancel;

    public GameObject upgradeButton;

    public GameObject earnFreeCashButton;
    public GameObject speedupButton;
    public UIButton buttonOkay;

	private void Start()
	{
		this.SetLables();
	}

	public void SetLables()
	{
		if (this.header != null)
		{
			this.header.text = GameController.GlobalLabels.Popup.header;
		}
		if (this.message != null)
		{
			this.message.text = GameController.GlobalLabels.Popup.message;
		}
		if (this.okay != null)
		{
			// An empty okay text makes the label transparent and moves its background far
			// off-screen instead of deactivating it.
			if (GameController.GlobalLabels.Popup.okay == string.Empty)
			{
				this.okay.alpha = 0f;
                if (this.okayBG != null)
                {
                    this.okayBG.transform.position = new Vector3(-1000f, -1000f, 0f);
                }

			}
			else
			{
				this.okay.text = GameController.GlobalLabels.Popup.okay;
			}
		}

        // These checks run after the texts are set because both read the label text.
        this.CheckForSpeedupButton();
        this.CheckForUpgradeMachineButton();
	}

	public void ReWrite(string newheader, string newmessage, string newokay)
	{
		if (this.header != null)
		{
			this.header.text = newheader;
		}
		if (this.message != null)
		{
			this.message.text = newmessage;
		}
		if (this.okay != null)
		{
			this.okay.text = newokay;
		}
	}

    /// <summary>
    /// Same pattern for a "Not enough cash" header, which shows the free-cash button instead.
    /// </summary>
    void CheckForFreeCashButton()
    {
        if (this.header != null && this.header.text != null && this.header.text.Contains("Not enough cash"))
        {
            if (this.okayBG != null)
            {
                this.okayBG.SetActive(false);
            }
            this.earnFreeCashButton.SetActive(true);

        }
    }

    void CheckForUpgradeMachineButton()
    {
        if (this.header != null && this.header.text != null && this.header.text.Contains("No free slots"))
        {
            if (this.okayBG != null)
            {
                this.okayBG.SetActive(false);
            }
            this.upgradeButton.SetActive(true);
        }
    }

    void CheckForSpeedupButton()
    {
        if (this.header != null && this.header.text != null)
        {

            if (this.message.text.Contains("Complete the previous machine now") || this.message.text.Contains("Complete the previous thing now"))
            {

                if (this.okayBG != null)
                {
                    this.okayBG.SetActive(false);
                }
                this.speedupButton.SetActive(true);
            }
        }

    }
}
