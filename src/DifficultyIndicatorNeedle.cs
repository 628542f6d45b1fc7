/*
 * Each frame, while doRotate is set and GlobalVars exists, turns the needle's z angle toward the
 * needleAngles entry picked by the current difficulty's integer value.
 */
using UnityEngine;

public class DifficultyIndicatorNeedle : MonoBehaviour
{

    [SerializeField]
    private float[] needleAngles;
    Const.Difficulty difficulty;
    [SerializeField]
    private float rotSpeed = 10;
    [SerializeField]
    public bool doRotate = true;

    void Update()
    {
        UpdateRotation();
    }


    private void UpdateRotation()
    {
        if (!doRotate)
            return;

        if (GlobalVars.Instance)
        {
            float speed = rotSpeed;
            float deltaTime = Time.deltaTime;

            var start = transform.rotation;


            var target = start;
            var angles = target.eulerAngles;

            angles.z = needleAngles[(int)GlobalVars.Instance.Difficulty];

            target.eulerAngles = angles;

            // Slerp by deltaTime * rotSpeed closes that share of the remaining gap each frame, so
            // the needle eases in; at 60 fps with speed 10, about a sixth of the gap closes per
            // frame.
            transform.rotation = Quaternion.Slerp(start, target, deltaTime * speed);
        }
    }



}
