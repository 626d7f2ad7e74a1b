/*
 * Turns a tracked hand's pinch into a magnetic grab. Each frame it checks whether any joint of the
 * four non-thumb fingers is near the thumb tip. On the frame the pinch starts it grabs the nearest
 * rigidbody in range, and it lets go when the pinch ends. While something is held, a spring force
 * pulls it toward the hand model's thumb tip.
 */
using UnityEngine;

public class MagneticPinch : MonoBehaviour {
    
    public const float TRIGGER_DISTANCE_RATIO = 0.7f;

    protected bool pinching_;
    protected Collider grabbed_;

    public float forceSpringConstant = 100;
    public float magnetDistance = 2;
    
    // Use this for initialization
    void Start () {
        pinching_ = false;
        grabbed_ = null;
    }

    private void OnPinch(Vector3 pinch_position)
    {
        pinching_ = true;

        Collider[] hitColliders = Physics.OverlapSphere(pinch_position, magnetDistance);
        // Starting at magnetDistance means only colliders whose origin is strictly closer than the
        // sphere radius can win, even though OverlapSphere matches by bounds.
        Vector3 minPos = new Vector3(magnetDistance, 0, 0);
        for (int i = 0; i < hitColliders.Length; i++)
        {
			Vector3 pos = pinch_position - hitColliders[i].transform.position;
            // A rigidbody is required because force is applied to it later, and IsChildOf skips
            // the hand's own colliders.
            if (hitColliders[i].rigidbody != null && pos.magnitude < minPos.magnitude && !hitColliders[i].transform.IsChildOf(transform))
            {
                grabbed_ = hitColliders[i];
                minPos = pos;
            }
        }
    }

    private void OnRelease() {
        grabbed_ = null;
        pinching_ = false;
    }

	// Update is called once per frame
	void Update () {
		// Detect pinch
		bool  curpinch = false, flag = false;
		HandModel hand_model = GetComponent<HandModel> ();
		Leap.Hand hand_data = hand_model.GetLeapHand ();
		if (hand_data == null) {
			return;
		}
		// Get positions and bone data
		Leap.Vector thumb_tip_position = hand_data.Fingers [0].TipPosition;
		float bone_length = hand_data.Fingers [0].Bone( Leap.Bone.BoneType.TYPE_PROXIMAL ).Length;
		// The threshold scales with hand size: a 40-unit proximal thumb bone gives 28.
		float trigger_distance = bone_length * TRIGGER_DISTANCE_RATIO;
		for (int i = 1; i < 5 && !flag; ++i) {
			Leap.Finger curfinger = hand_data.Fingers[i];
			for(int j = 0 ; j < 4 && !flag; ++j)
			{
				// Casting j covers the metacarpal through distal bones, and NextJoint is each
				// bone's far end.
				Leap.Vector joint_position = curfinger.Bone((Leap.Bone.BoneType)j).NextJoint;
				// Detect collision
				if (joint_position.DistanceTo(thumb_tip_position) < trigger_distance) {
					curpinch = true;
					flag = true;
				}
			}
		}
		
		Vector3 pinch_position = hand_model.fingers[0].GetTipPosition ();

		// Edge-triggered, so the target is chosen once per pinch, not every frame.
		if (curpinch && !pinching_) {
			OnPinch (pinch_position);
			// On Pinch
		} else if (!curpinch && pinching_) {
			// On Release
			OnRelease();
		}

		// If something is grabbed, update its position and apply force towards becoming on target (where user thinks it is)
		if (grabbed_ != null) {
			Vector3 pos =  pinch_position - grabbed_.transform.position;
			// The force grows with the offset: constant 100 and offset 0.5 give 50.
			grabbed_.rigidbody.AddForce (forceSpringConstant * pos);
		}
	}
}
