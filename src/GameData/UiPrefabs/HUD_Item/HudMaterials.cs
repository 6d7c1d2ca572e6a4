using UnityEngine;
using UnityEngine.UI;
using UserBackpack;

public class MaterialLootInterface : MonoBehaviour {
	
	public Image _avt;
	public Text _num;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void LoadMaterial(int type,int num)
	{
		// Count is prefixed with x, e.g. 5 shows as x5.
		_num.text = "x"+num;
    }
}
