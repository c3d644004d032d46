using UnityEngine;
using System.Collections;

/// <summary>
/// 协程管理类
/// </summary>
public class CoroutinesManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake; it stays null until this component has been added and woken.
	/// </summary>
	public static CoroutinesManager Instance;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// 开启协程
	/// </summary>
	/// <param name="num">迭代器参数对象.</param>
	public void startCorutines(IEnumerator num)
	{
		// Runs the coroutine on this component, so it stops if this object is disabled or
		// destroyed.
		StartCoroutine(num);
	}
}
