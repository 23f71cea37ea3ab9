/*
 * Switches a customer's sprite between a walking animation and a static idle frame, choosing art
 * for customer A or B from GameController.GlobalCustomerData. Walking sets the walk atlas and a
 * frame-name prefix. The frame list is rebuilt and reordered only the first time per customer,
 * guarded by GameController flags shared by all instances.
 */
using UnityEngine;

public class CustomerAnimation : MonoBehaviour
{
    [HideInInspector] public GameController.GlobalCustomerData.Customer customer;
    [HideInInspector] public bool isPlayerMoving;
    public UISprite sprite;
	public UISpriteAnimationWithFinish spriteAnimation;
	[SerializeField] private UIAtlas walkAtlas = null;
	[SerializeField] private UIAtlas idleAtlas = null;



    private void SetWalkSprites()
    {
		

		sprite.atlas = walkAtlas;
            
        if (customer == GameController.GlobalCustomerData.Customer.CustomerA)
        {
			spriteAnimation.mPrefix = "customer_" + GameController.GlobalCustomerData.spriteImages[GameController.GlobalCustomerData.currentCharA]+ "_mini_";
            // isCusASpriteSet is global, so while it stays set the rebuild does not run again for
            // customer A in any CustomerAnimation component.
            if (!GameController.isCusASpriteSet)
            {
                GameController.isCusASpriteSet = true;
                DoAnimSprite();          
            }

        }
        else
        {
			spriteAnimation.mPrefix = "customer_" + GameController.GlobalCustomerData.spriteImages[GameController.GlobalCustomerData.currentCharB]+ "_mini_";
            if (!GameController.isCusBSpriteSet)
            {
                GameController.isCusBSpriteSet = true;
                DoAnimSprite();
            }
        }
    }

	private void DoAnimSprite()
	{
		spriteAnimation.RebuildSpriteList();   
		// Drops the last frame, then for each i from 9 up to the count minus one moves the name at
		// index count-i to index i. With 12 names, index 3 moves to 9, then index 2 to 10, then
		// index 1 to 11; fewer than 10 names leaves only the drop.
		spriteAnimation.mSpriteNames.RemoveAt(spriteAnimation.mSpriteNames.Count - 1);
		for(int i=9; i<spriteAnimation.mSpriteNames.Count; i++)
		{
			string s = spriteAnimation.mSpriteNames[spriteAnimation.mSpriteNames.Count - i];

			spriteAnimation.mSpriteNames.Remove(s);
			spriteAnimation.mSpriteNames.Insert(i, s);

		}
	}

	public void PlayWalkingAnimation(bool val)
	{
		if (val) 
		{
			SetWalkSprites (); 
		} else 
		{
			sprite.atlas = idleAtlas;
			if (customer == GameController.GlobalCustomerData.Customer.CustomerA) {
				sprite.spriteName = "customer_" + GameController.GlobalCustomerData.spriteImages [GameController.GlobalCustomerData.currentCharA] + "_mini_idle";
			} else 
			{
				sprite.spriteName = "customer_" + GameController.GlobalCustomerData.spriteImages [GameController.GlobalCustomerData.currentCharB] + "_mini_idle";
			}
		}


		// The animator runs only while walking, so the idle sprite set above stays fixed.
		spriteAnimation.enabled = val;
	}

}
