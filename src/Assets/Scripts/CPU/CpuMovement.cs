/*
 * Turns a target and a current position into a direction for simple 2D movement. MouseAngle
 * measures the target's angle counterclockwise from straight up and maps it to a direction whose x
 * and y magnitudes sum to 1. It stores 1/length of that direction as moveFactor, so moveVector *
 * moveFactor has unit length in the xy plane. WASDMove precomputes eight such directions.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
// used for moving main character and npc characters
public class CpuMovement:MonoBehaviour
{
    public MoveDetails[] WASDMove() {
        // Index order is 0 up, 1 up-right, 2 right, 3 up-left, 4 left, 5 down-left, 6 down, 7
        // down-right; the scale of 100 does not change the direction.
        var _wasdDirection = new MoveDetails[8];
        var scale = 100;
        var TargetVect2 = new Vector2();

        for (var scalecount = 0; scalecount< _wasdDirection.Length; scalecount++) {
            if (scalecount == 0) {
                TargetVect2 = new Vector2(0*scale, 1* scale);
            } else if (scalecount == 1) {
                TargetVect2 = new Vector2(1*scale, 1* scale);
            } else if (scalecount == 2) {
                TargetVect2 = new Vector2(1* scale, 0* scale);
            } else if (scalecount == 3) {
                TargetVect2 = new Vector2(-1 * scale, 1* scale);
            } else if (scalecount == 4) {
                TargetVect2 = new Vector2(-1* scale, 0* scale);
            } else if (scalecount == 5) {
                TargetVect2 = new Vector2(-1* scale, -1* scale);
            } else if (scalecount == 6) {
                TargetVect2 = new Vector2(0 * scale, -1 * scale);
            } else if (scalecount == 7) {
                TargetVect2 = new Vector2(1* scale, -1* scale);
            }
            _wasdDirection[scalecount] = MouseAngle(new Vector3(TargetVect2.x, TargetVect2.y, 0), new Vector3(0, 0, 0));
        }
        return _wasdDirection;
    }

    public class MoveDetails
    {
        /// <summary>
        /// Unnormalized direction; callers multiply it by moveFactor and a speed.
        /// </summary>
        public Vector3 moveVector { get; set; }
        public float moveFactor { get; set; }
    }

    //difference between target position, and current character position
    //returns difference point multiplied by force
    public MoveDetails MouseAngle(Vector3 targetMove, Vector3 currentLoc) {
        var moveD = new MoveDetails();
        // The z component is later scaled by yVal, so upward motion pushes z positive and downward
        // motion pushes it negative.
        var Ct = new Vector3(0f , 0f, 0.36385f);
        float xAngle = 0;

        var differenceVector = new Vector2(targetMove.x, targetMove.y) - new Vector2(currentLoc.x, currentLoc.y);
        // Atan2 with x first gives the angle clockwise from +y, and the next lines turn it
        // counterclockwise within 0 to 360. For example, up-right gives 45 and then 315, right
        // gives 270, and left gives 90; equal positions give 0, meaning straight up.
        xAngle = Mathf.Atan2(differenceVector.x, differenceVector.y);
        var degrees = xAngle * Mathf.Rad2Deg;
        if (degrees > 0) {
            xAngle = 360 - degrees;
        } else {
            xAngle = degrees * -1;
        }
        float xVal = 0, yVal = 0;
        // Each quadrant interpolates linearly so that |x| + |y| = 1. For example, 315 gives x 0.5
        // and y 0.5, and 135 gives x -0.5 and y -0.5.
        if (xAngle >= 0 && xAngle <= 90) {
            if (xAngle == 90) {
                xVal = -1; yVal = 0;
            } else if (xAngle == 0) {
                xVal = 0; yVal = 1;
            } else {
                xVal = 1 - (90 - xAngle) / 90;
                xVal *= -1;
                yVal = (90 - xAngle) / 90;
            }
        } else if (xAngle > 90 && xAngle < 180) {
            xVal = (180 - xAngle) / 90;
            xVal *= -1;
            yVal = 1 - (180 - xAngle) / 90;
            yVal *= -1;
        } else if (xAngle == 180) {
            xVal = 0;
            yVal = -1;
        } else if (xAngle > 180 && xAngle < 270) {
            xVal = 1 - (270 - xAngle) / 90;
            yVal = (270 - xAngle) / 90;
            yVal *= -1;
        } else if (xAngle == 270) {
            xVal = 1;
            yVal = 0;
        } else if (xAngle > 270) {
            xVal = (360 - xAngle) / 90;
            yVal = 1 - (360 - xAngle) / 90;
        }
        moveD.moveFactor = forceVal(xVal, yVal);
        Ct.x = xVal;
        Ct.y = yVal;
        Ct.z *= yVal;
        moveD.moveVector = Ct;

        return moveD;

    }

    public float forceVal(float x, float y) {

        // For (0.5, 0.5) the length is 0.707 and the factor is 1.414; for an axis direction the
        // factor is 1.
        return 1 / (Vector2.Distance(new Vector2(0, 0), new Vector2(x, y)));
    }
}
