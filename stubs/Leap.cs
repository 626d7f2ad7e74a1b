// Stand-in for the Leap Motion tracker and its Unity assets (Leap; HandModel, FingerModel and the
// notice on PluginLeapNotice): a plain replacement, written from the calls in src/. The host sets
// the tracker's state; nothing here makes it up.
using UnityEngine;

namespace Leap {
	// The one tracker state that every Controller reads.
	public static class Tracker {
		public static bool connected;
		public static Vector tip; // the frontmost pointable's tip in millimetres, zero while none is seen
		public static Hand hand; // null while no hand is seen

		public static void Reset () {
			connected = true;
			tip = new Vector();
			hand = null;
		}
	}

	public class Controller {
		public bool IsConnected { get { return Tracker.connected; } }

		public Frame Frame () { return new Frame(); }
	}

	public class Frame {
		public PointableList Pointables = new PointableList();
	}

	public class PointableList {
		public Pointable Frontmost = new Pointable();
	}

	public class Pointable {
		public Vector TipPosition = Tracker.tip;
	}

	public struct Vector {
		public float x, y, z;

		public Vector (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float DistanceTo (Vector other) {
			float dx = x - other.x, dy = y - other.y, dz = z - other.z;
			return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}
	}

	public class Hand {
		public Finger[] Fingers = new Finger[5]; // 0 thumb … 4 little

		// Laid out from the palm, in millimetres: fingers 20 apart and 80 long, pointing up. Pinching,
		// the index finger's tip is on the thumb's.
		public Hand (Vector palm, bool pinching) {
			for (int i = 0; i < 5; i++) {
				Vector root = new Vector(palm.x + 20 * i - 40, palm.y, palm.z);
				Fingers[i] = new Finger(root, pinching && i == 1 ? Fingers[0].TipPosition : new Vector(root.x, root.y + 80, root.z));
			}
		}
	}

	// Four bones of even length in a line from the root to the tip.
	public class Finger {
		readonly Bone[] bones = new Bone[4];

		public Finger (Vector root, Vector tip) {
			for (int j = 0; j < 4; j++) {
				float t = (j + 1) / 4f;
				bones[j] = new Bone {
					Length = root.DistanceTo(tip) / 4,
					NextJoint = new Vector(root.x + (tip.x - root.x) * t, root.y + (tip.y - root.y) * t, root.z + (tip.z - root.z) * t)
				};
			}
		}

		public Vector TipPosition { get { return bones[3].NextJoint; } }

		public Bone Bone (Leap.Bone.BoneType type) { return bones[(int)type]; }
	}

	public class Bone {
		public enum BoneType { TYPE_METACARPAL, TYPE_PROXIMAL, TYPE_INTERMEDIATE, TYPE_DISTAL }

		public float Length;
		public Vector NextJoint;
	}
}

public class HandModel : MonoBehaviour {
	public FingerModel[] fingers = { new FingerModel(0), new FingerModel(1), new FingerModel(2), new FingerModel(3), new FingerModel(4) };

	public Leap.Hand GetLeapHand () { return Leap.Tracker.hand; }
}

public class FingerModel {
	readonly int finger;

	public FingerModel (int finger) { this.finger = finger; }

	// In scene units: millimetres / 100.
	public Vector3 GetTipPosition () {
		Leap.Vector tip = Leap.Tracker.hand.Fingers[finger].TipPosition;
		return new Vector3(tip.x / 100, tip.y / 100, tip.z / 100);
	}
}

// The notice on PluginLeapNotice: its GUITexture is clear while the tracker is connected, and
// opaque while it is not.
public class LeapNotice : MonoBehaviour {
	void Awake () { Update(); }

	void Update () {
		guiTexture.color = new Leap.Controller().IsConnected ? new Color(0, 0, 0, 0) : new Color(0, 0, 0, 1);
	}
}
