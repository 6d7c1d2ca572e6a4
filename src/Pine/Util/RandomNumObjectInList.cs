// Pine framework: the indices 0..count-1 of a list in random order, to take objects from the list at random without repeats.
using System.Collections.Generic;

namespace Pine.Util
{
    public class RandomNumObjectInList
    {
        List<int> _list;

        public RandomNumObjectInList(int count)
        {
            _list = new List<int>(count);
            for (int i = 0; i < count; i++)
            {
                _list.Insert(UnityEngine.Random.Range(0, i + 1), i);
            }
        }

        // Puts the roads already passed behind the others, so the ones not passed yet are taken first.
        public void SortList(SaveGame.SegmentEventPass.ListRoad listPass)
        {
            List<int> passed = _list.FindAll(index => listPass._roadIndex.Contains(index));
            _list.RemoveAll(index => listPass._roadIndex.Contains(index));
            _list.AddRange(passed);
        }

        public int GetIndexValue(int index)
        {
            return _list[index];
        }
    }
}
