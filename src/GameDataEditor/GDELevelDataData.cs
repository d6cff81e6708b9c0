/*
 * Level data record whose loading keeps only the data key and reads no fields from the dictionary.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDELevelDataData : GDEData
    {
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
        }
    }
}
