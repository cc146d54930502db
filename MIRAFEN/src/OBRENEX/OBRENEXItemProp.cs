/*
 * Holds one item property: its name, its current value, a default that is also the starting value,
 * and a list of allowed text variants. The constructor splits the variants string on newlines, and
 * GetVariantIndex maps a value back to its position in that list. ToString renders the property as
 * a Name=Value line.
 */
using System;
using System.Collections.Generic;

namespace MIRAFEN.OBRENEX
{    
    public class OBRENEXItemProp
    {
        private MIRAFENItemPropTypes _PropType;
        private MIRAFENItemPlis _PropPli;
        private Object _DefaultValue;
        private List<string> _VariantsChange;
        private String _PropName;
        private Object _PropValue;
        private MIRAFENPropNameTypes _PropNameType;
        public String Name { get { return _PropName; } }
        public Object Value { 
            get { return _PropValue; }
            set { _PropValue = value; }
        }
        public MIRAFENPropNameTypes PropNameType { get { return _PropNameType; } }
        public Object DefaultValue { get { return _DefaultValue; } }
        public MIRAFENItemPropTypes PropType { get { return _PropType; } }


        public OBRENEXItemProp(MIRAFENPropNameTypes nameType, MIRAFENItemPlis propPli, MIRAFENItemPropTypes propType, String propName, Object defaultValue, String variantsChange)
        {
            _PropNameType = nameType;
            _PropType = propType;
            _PropPli = propPli;
            _DefaultValue = defaultValue;
            _PropName = propName;
            // Value starts out equal to the default, so ToString prints the default until Value is
            // set.
            _PropValue = _DefaultValue;
            _VariantsChange = new List<string>();
            if (variantsChange != null)
            {
                String s = String.Empty;
                // A piece is added only when its closing newline is reached: "A\nB\nC" yields A
                // and B, while "A\nB\nC\n" yields all three; a null string leaves the list empty.
                for (int i = 0; i < variantsChange.Length; i++)
                    if (variantsChange[i] == '\n')
                    {
                        _VariantsChange.Add(s);
                        s = String.Empty;
                    }
                    else 
                    {
                        s += variantsChange[i];
                    }
            }
        }

        public override String ToString()
        {
            return String.Format("{0}={1}", Name, Value);
        }

        public int GetVariantIndex(String variantValue)
        {
            // The comparison is exact and case-sensitive, and the first match wins, so with
            // duplicate variants the earlier index is returned.
            for (int i = 0; i < _VariantsChange.Count; i++)
                if (_VariantsChange[i].Equals(variantValue))
                    return i;
            return -1;
        }
    }
}
