/*
 * When this component wakes, it loads the saved items through SaveItems.LoadItems.
 */
using UnityEngine;

public class LoadCards : MonoBehaviour {

	void Awake () {
        SaveItems.LoadItems();
	}

}
