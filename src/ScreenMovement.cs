/*
 * Pushes the map grid back whenever this object's local position leaves a fixed rectangle,
 * clamping each push against the pan distances on GameController.GridMovement. Update checks the
 * four limits every frame. DragCameraTo turns a small signed speed into a velocity.
 * checkBoundsAndTranslate damps that velocity, cancels components that would cross the pan
 * boundaries, and translates the grid.
 */
using UnityEngine;

public class ScreenMovement : MonoBehaviour {

	private Transform gridTransform;
	private float xVel,yVel;
	private Vector3 initialCameraPosition;
	private int leftLimitAfterStartDragging = 9;
	private int rightLimitAfterStartDragging = -9;
	private int topLimitAfterStartDragging = 2;
	private int bottomLimitAfterStartDragging = -2;

	private float fact = 0.93f;
	private Vector3 temp = Vector2.zero;
	private float leastBound = 0.005F;
	private float speed = 0.05F;

	void Start () {

		// Start replaces the field defaults with ±450 horizontally and ±250 vertically.
		leftLimitAfterStartDragging = 450;
		rightLimitAfterStartDragging = -450;
		topLimitAfterStartDragging = 250;
		bottomLimitAfterStartDragging = -250;

		gridTransform = GameController.GridMovement.gameObject.transform;
		
	}
	
	void Update () {
		if (gameObject.transform.localPosition.x > leftLimitAfterStartDragging) {
			// The speed is negated here and again in DragCameraTo, so beyond the left limit the
			// grid moves toward +x.
			DragCameraTo ((-speed), 0);
		}

		if (gameObject.transform.localPosition.x < rightLimitAfterStartDragging) {
			DragCameraTo ((speed), 0);
		}
		
		if (gameObject.transform.localPosition.y < bottomLimitAfterStartDragging) {
			DragCameraTo ( 0, speed);
		}
		
		if(gameObject.transform.localPosition.y > topLimitAfterStartDragging)	{
			DragCameraTo ( 0, (-speed));
		}
	}
	
	private void DragCameraTo (float x,float y)
	{
		// Lerp toward 0 by 0.3 keeps 70%: speed 0.05 becomes 0.035, above leastBound, so a move
		// follows; the 0.93 damping then makes it about 0.0326.
		float moveX = Mathf.Lerp (x,0,0.3F);
		float moveY = Mathf.Lerp (y,0,0.3F);
		
		xVel = -moveX;
		yVel = -moveY;
		
		if (Mathf.Abs (xVel) > leastBound || Mathf.Abs (yVel) > leastBound) {
			checkBoundsAndTranslate ();
		}		
	}
	
	void checkBoundsAndTranslate ()
	{
		xVel *= fact;
		yVel *= fact;
		
		temp.x = xVel;
		temp.y = yVel;
		Vector3 delta = temp ;
		Vector3 nextPos = new Vector3 (0, 0, 0);
		
		nextPos.x = gridTransform.position.x + delta.x;
		nextPos.y = gridTransform.position.y + delta.y;
		
		
		// Bounds are offsets from initialCameraPosition, which this class never assigns, so they
		// are measured from the origin.
		float boundaryRight = initialCameraPosition.x + GameController.GridMovement.panDistanceXRight;
		float boundaryLeft = initialCameraPosition.x - GameController.GridMovement.panDistanceXLeft;
		float boundaryBottom = initialCameraPosition.y + GameController.GridMovement.panDistanceYBottom;
		float boundaryTOp = initialCameraPosition.y - GameController.GridMovement.panDistanceYTop;
		
		float stretchY = initialCameraPosition.y - gridTransform.position.y;
		float forVerTileCorrection = 0F;
		// With forVerTileCorrection at 0, the adjustment is 0 and the left and right bounds stay
		// unshifted.
		float inPixelAdjustment = ((Mathf.Abs (stretchY))/GameController.GridMovement.panDistanceYTop) * forVerTileCorrection;
		if (stretchY > 0) {
			boundaryLeft = boundaryLeft-inPixelAdjustment;
			boundaryRight = boundaryRight-inPixelAdjustment;
		} else {
			boundaryLeft = boundaryLeft+inPixelAdjustment;
			boundaryRight = boundaryRight+inPixelAdjustment;
		}
		
		// A horizontal step is cancelled only when it moves further out past a bound; moving back
		// inward is still allowed.
		if (nextPos.x >= boundaryRight && delta.x > 0) {
			xVel=0;
			delta.x =0;
		} else if (nextPos.x < boundaryLeft && delta.x < 0) {
			xVel=0;
			delta.x =0;
		}
		
		// These two checks stop a vertical step that would cross a bound from inside; the check
		// below also stops further outward steps once already past.
		if (nextPos.y >= boundaryBottom) {
			if (!(gridTransform.position.y >= boundaryBottom)) {
				yVel=0;
				delta.y =0;
			}
		}
		if (nextPos.y < boundaryTOp) {
			if (!(gridTransform.position.y < boundaryTOp)) {
				yVel=0;
				delta.y =0;
			}
		}
		if ((nextPos.y >= boundaryBottom && delta.y > 0)||(nextPos.y < boundaryTOp && delta.y < 0)) {
			yVel=0;
			delta.y =0;
		}
		
		gridTransform.Translate (delta);
	}
}
