/*
 * Picks a weighted-random jump animation for one character and hands out the chosen clip names.
 * Init stores the character row, and AnimShortJump or AnimLongJump rolls an entry from that row
 * and remembers its index. JumpShortBegin, JumpShortEnd and JumpBegin then read the remembered
 * index, so a roll has to come before them. When the list for that jump is empty, the roll stores
 * -1 and the getters fall back to fixed default clip names.
 */
using UnityEngine;
public class AnimCharacterConfig : MonoBehaviour
{
    [System.Serializable]
    public class AnimConfig
    {
        public string _animBegin;
        public string _animEnd;

        /// <summary>
        /// Relative weight of this entry within its list, not a true percent; the weights of a list
        /// need not add up to 100.
        /// </summary>
        public int _percent = 100;
    }
    [System.Serializable]
    public class AnimCharacter
    {
        [Header("Short Jump")]
        public AnimConfig[] _listShortJump = new AnimConfig[0];
        [Header("Long Jump")]
        public AnimConfig[] _listLongJump = new AnimConfig[0];
    }
    public static AnimCharacterConfig Instance;
    /// <summary>
    /// One row per character, chosen by the index passed to Init.
    /// </summary>
    public AnimCharacter[] _listAnimChar = new AnimCharacter[37];

    private int _indexShort;
    private int _indexLong;

    private int _indexChar;

    private void Awake()
    {
        Instance = this;
    }

    public void Init(int indexChar)
    {
        _indexChar = indexChar;
    }

    public int AnimShortJump()
    {
        // Reset before the roll so an empty list leaves -1, which makes the name getters return
        // the default clip names.
        _indexShort = -1;
        AnimCharacter _animChar = _listAnimChar[_indexChar];
        if (_animChar._listShortJump.Length > 0)
        {
            int[] percentConfig = new int[_animChar._listShortJump.Length];
            float wh = 0;
            for (int i = 0; i < _animChar._listShortJump.Length; i++)
            {
                wh += _animChar._listShortJump[i]._percent;
                // Running total of the weights, scaled by 1000. For weights 70 and 30 this gives
                // 70000 and 100000.
                percentConfig[i] = (int)(wh * 1000);
            }

            // The int overload of Random.Range excludes its upper bound, so with totals 70000 and
            // 100000 the roll falls in 1..99999.
            int max = Random.Range(1, percentConfig[percentConfig.Length - 1]);

            // The first bucket whose running total reaches the roll wins. A roll of 70000 picks
            // entry 0 and a roll of 70001 picks entry 1, so entry 0 gets about 70% of the rolls.
            for (int i = 0; i < percentConfig.Length; i++)
            {
                if (max <= percentConfig[i])
                {
                    _indexShort = i;
                    break;
                }
            }
        }
        return _indexShort;
    }

    /// <summary>
    /// Same weighted roll as AnimShortJump, applied to the long-jump list, with the result kept in
    /// _indexLong.
    /// </summary>
    public int AnimLongJump()
    {
        _indexLong = -1;
        AnimCharacter _animChar = _listAnimChar[_indexChar];
        if (_animChar._listLongJump.Length > 0)
        {
            int[] percentConfig = new int[_animChar._listLongJump.Length];
            float wh = 0;
            for (int i = 0; i < _animChar._listLongJump.Length; i++)
            {
                wh += _animChar._listLongJump[i]._percent;
                percentConfig[i] = (int)(wh * 1000);
            }

            int max = Random.Range(1, percentConfig[percentConfig.Length - 1]);

            for (int i = 0; i < percentConfig.Length; i++)
            {
                if (max <= percentConfig[i])
                {
                    _indexLong = i;
                    break;
                }
            }
        }
        return _indexLong;
    }

    /// <summary>
    /// Begin clip of the last short-jump roll, or the default name when that roll found an empty
    /// list.
    /// </summary>
    public string JumpShortBegin()
    {
        if (_indexShort != -1)
        {
            return _listAnimChar[_indexChar]._listShortJump[_indexShort]._animBegin;
        }
        return "JumpShortBegin";
    }

    public string JumpShortEnd()
    {
        if (_indexShort != -1)
        {
            return _listAnimChar[_indexChar]._listShortJump[_indexShort]._animEnd;
        }
        return "JumpShortEnd";
    }

    public string JumpBegin()
    {
        if (_indexLong != -1)
        {
            return _listAnimChar[_indexChar]._listLongJump[_indexLong]._animBegin;
        }
        return "JumpBegin";
    }
}
