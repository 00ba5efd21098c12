using UnityEngine;

/// <summary>
/// The board on the Game scene. Only its score is in this code: gameGUI holds it against the
/// level's target, and a new board starts it at 0.
/// </summary>
public class ShapesManager : MonoBehaviour
{
	public static int score;

	void Awake()
	{
		score = 0;
	}
}
