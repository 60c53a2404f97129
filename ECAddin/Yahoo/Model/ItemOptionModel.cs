/*
 * Plain holder for one item option: index, name, value and price, all kept as strings with no
 * parsing or checks.
 */
using System;

namespace ECAddin.Yahoo.Model
{
    public class ItemOptionModel
    {
        public string Index
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }

        public string Price
        {
            get;
            set;
        }
    }
}
