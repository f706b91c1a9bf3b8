// Stand-in for the waypoint movement kit (not its code): hoMove walks its object along the
// children of its path, one waypoint after another, back and forth under ping-pong.
using UnityEngine;

public class PathManager : MonoBehaviour { }

public class hoMove : MonoBehaviour {
	public enum LoopType { pingPong }

	public PathManager path2;
	public LoopType looptype = LoopType.pingPong;
	public float speed = 2;
	PathManager path;
	int next, step = 1;
	bool stopped;

	public void SetPath(PathManager newPath) {
		path = newPath;
		next = 0;
		step = 1;
	}
	public void Stop() { stopped = true; }
	public void Resume() { stopped = false; }

	void Start() {
		if (path == null) SetPath(path2);
	}
	void Update() {
		if (stopped) return;
		int count = path.transform.children.Count;
		Vector3 target = path.transform.GetChild(next).position;
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, target) > 0.01f) return;
		if (next + step < 0 || next + step >= count) step = -step;
		next += step;
	}
}
