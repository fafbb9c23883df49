/*
 * Polls the battery level every three minutes through a Java plugin object and shows it as text, a
 * fill amount and a color. BatteryUpDate must be called by another component each frame, since it
 * adds up Time.deltaTime. It redraws only when the level it reads differs from the cached one,
 * which starts at 0.
 */
using UnityEngine;


namespace UI
{
    public class UIBattery : MonoBehaviour
    {
        [SerializeField]
        private UILabel batterylabel;
        [SerializeField]
        private UI2DSprite batterylevel;

        [SerializeField, MyRange(0, 100)]
        private int level = 100;

        private float elapsedtime;
        private AndroidJavaObject androidJavaObject;

        private BatteryInfo batteriinfo;

        private void Awake()
        {
            // Starting at the full 180-second interval makes the first BatteryUpDate poll at once
            // instead of after three minutes.
            elapsedtime = 3 * 60;
            batteriinfo = new BatteryInfo();
            batteriinfo.level = 0;
            batteriinfo.status = string.Empty;
            androidJavaObject = new AndroidJavaObject("jp.dorlero.androidextension.lib.AndroidExtension");
        }

        public void BatteryUpDate()
        {
            elapsedtime += Time.deltaTime;

            if(elapsedtime < 3 * 60)
                return;

            elapsedtime = 0;

            if(androidJavaObject != null)
            {
                level = androidJavaObject.CallStatic<int>("GetBatteryLevel");
            }

            if(batteriinfo.level != level)
            {
                batteriinfo.level = level;

                if(batterylabel != null)
                {
                    batterylabel.text = batteriinfo.level.ToString();
                }

                // Ranges include min and exclude max. Worked for 40: GetBatteryLevel(50) is false
                // and GetBatteryLevel(30, 50) is true, so the sprite turns yellow and fillAmount
                // becomes 0.4.
                if(GetBatteryLevel(50))
                    batterylevel.color = Color.green;
                else if(GetBatteryLevel(30, 50))
                    batterylevel.color = Color.yellow;
                else
                    batterylevel.color = Color.red;

                batterylevel.fillAmount = batteriinfo.level / 100f;
            }
        }

        public bool GetBatteryLevel(int min)
        {
            // A max of -1 means there is no upper bound.
            return GetBatteryLevel(min, -1);
        }
        public bool GetBatteryLevel(int min, int max)
        {
            if(max == -1)
            {
                return batteriinfo.level >= min;
            }
            else
            {
                return batteriinfo.level < max && batteriinfo.level >= min;
            }
        }

        internal struct BatteryInfo
        {
            public int level;
            public string status;
        }

        private void OnDestroy()
        {
            androidJavaObject.Dispose();
            androidJavaObject = null;
        }
    }
}
