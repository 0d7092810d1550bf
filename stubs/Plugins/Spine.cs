// Stand-in for the Spine runtime for Unity (skeletal animation): plays nothing; it keeps the animation
// name set on each track and finds animations by name in the skeleton data the host fills.
using System.Collections.Generic;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour, Spine.Unity.ISkeletonComponent {
	public bool loop;
	public Spine.AnimationState state = new Spine.AnimationState();
	private Spine.Skeleton skeleton = new Spine.Skeleton();
	public Spine.Skeleton Skeleton { get { return skeleton; } }
}

namespace Spine {

	public class Animation {
		public string Name { get; private set; }
		public Animation(string name) { Name = name; }
	}

	public class AnimationState {
		private readonly Dictionary<int, string> tracks = new Dictionary<int, string>();

		public void SetAnimation(int trackIndex, string animationName, bool loop) {
			tracks[trackIndex] = animationName;
		}

		public void ClearTracks() {
			tracks.Clear();
		}

		// Stand-in only: the name last set on the track, null once cleared.
		public string Current(int trackIndex) {
			string name;
			return tracks.TryGetValue(trackIndex, out name) ? name : null;
		}
	}

	public class Skeleton {
		public SkeletonData Data { get; } = new SkeletonData();
	}

	public class SkeletonData {
		// The animations of the skeleton asset; the host adds the ones a scene's skeleton has.
		public List<Animation> Animations = new List<Animation>();

		public Animation FindAnimation(string animationName) {
			return Animations.Find(a => a.Name == animationName);
		}
	}
}

namespace Spine.Unity {

	public interface ISkeletonComponent {
		Spine.Skeleton Skeleton { get; }
	}
}
