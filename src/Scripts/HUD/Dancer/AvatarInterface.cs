/*
 * UI references for one dancer avatar entry: images, lock icon, shard progress fill and text, and
 * its index.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarInterface : MonoBehaviour {
	public Image _img, _lock;
	public int _index;
    public Image fillShardImg;
    public Text txtShard;
    public GameObject fillprocess;
    public Image cursor,readyImg,newImg;
    [HideInInspector]
    public RectTransform _rectTransform;
    [HideInInspector]
    public LayoutElement _layoutElement;
}
