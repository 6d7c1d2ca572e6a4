/*
 * Holds the image and text references for one friend entry on the leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;


	public class FriendInterface : MonoBehaviour
	{
        public Image _avatar ; 
        public Image _left ; 
        public Image _right ;
       
        public Image _imgRank ;
        public Text _name ; 
        public Text _score ;
        public Text _rank ;
	}
