/*
 * Holds the fields for one filter entry: its index, select mode, position, tag, selected state and
 * display text.
 */
using UnityEngine;

namespace Briletro
{
    public class FilterTypeData
    {
        public enum SelectType
        {
            Normal,
            SelectAll,
            DeselectAll,
        };

        public int allIndex;

        public SelectType selectType;

        public float posX;
        public float posY;

        public int tag;

        public bool selected;

        public string text;
    };
}
