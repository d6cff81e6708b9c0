/*
 * Holds a user's money, gamePP and maxPP. LoadFromDict copies the three values straight into the
 * backing fields, bypassing the setters, so loading writes nothing back. Every later assignment
 * through a property stores the value and also writes it into the data manager under the key
 * LoadFromDict recorded, so the record must be loaded before it is changed.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDEUserDataData : GDEData
    {
        static string moneyKey = "money";
        int _money;
        public int money
        {
            get { return _money; }
            set
            {
                _money = value;
                GDEDataManager.SetField(_key, moneyKey, _money);
            }
        }

        static string gamePPKey = "gamePP";
        int _gamePP;
        public int gamePP
        {
            get { return _gamePP; }
            set
            {
                _gamePP = value;
                GDEDataManager.SetField(_key, gamePPKey, _gamePP);
            }
        }

        static string maxPPKey = "maxPP";
        int _maxPP;
        public int maxPP
        {
            get { return _maxPP; }
            set
            {
                _maxPP = value;
                GDEDataManager.SetField(_key, maxPPKey, _maxPP);
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetInt(gamePPKey, out _gamePP);
            dict.TryGetInt(maxPPKey, out _maxPP);
        }
    }
}
