/*
 * Name plate for the text window: it sets the speaker name between two serialized affixes and
 * switches between two plate sprites according to the character display mode. Plate returns the
 * sprite for the current mode, PlateChange carries the other sprite's image over when the mode
 * changes, and SetSprite picks an image by tag, which the text window passes as the speaker name.
 */
using UnityEngine;
using UI.TextWindowExtention.Option;
using System;
using System.Collections.Generic;

namespace UI
{
    public class UITextWindowNamePlate : UITextWindowOption
    {
        public bool IsLabel
        {
            get
            {
                return label != null;
            }
        }
        /// <summary>
        /// The getter returns the built text, so reading the value back includes the affixes rather
        /// than the value that was set.
        /// </summary>
        public override string Label
        {
            get
            {
                return label != null ? label.text : string.Empty;
            }
            set
            {
                if(label != null)
                {
                    label.text = PublicMethod.StringBuild(addstart,value,addend);
                }
            }
        }

        [SerializeField]
        string addstart;
        [SerializeField]
        string addend;
        [SerializeField]
        private UI2DSprite plate_chara;
        [SerializeField]
        private UI2DSprite plate_nonechara;

        [SerializeField]
        private List<PlateObj> plates;

        public UI2DSprite Plate
        {
            get
            {
                return CharaSwitch.IsChara ? plate_chara : plate_nonechara;
            }
        }

        /// <summary>
        /// Hides the plate for the other mode, copies its image into the one for the current mode,
        /// and shows that one.
        /// </summary>
        public void PlateChange()
        {
            if(CharaSwitch.IsChara)
            {
                if(plate_nonechara.cachedGameObject.activeSelf)
                {
                    plate_nonechara.SetActive(false);
                }
                plate_chara.sprite2D = plate_nonechara.sprite2D;
                plate_chara.SetActive(true);
            }
            else
            {
                if(plate_chara.cachedGameObject.activeSelf)
                {
                    plate_chara.SetActive(false);
                }
                plate_nonechara.sprite2D = plate_chara.sprite2D;
                plate_nonechara.SetActive(true);
            }
        }

        [Serializable]
        public class PlateObj
        {
            public string tag;
            public Sprite image;
        }

        /// <summary>
        /// The first plate whose tag matches wins; with no match the current sprite stays.
        /// </summary>
        public void SetSprite(string platetag)
        {
            for(int i = 0; i < plates.Count; i++)
            {
                if(plates[i].tag == platetag)
                {
                    Plate.sprite2D = plates[i].image;
                    break;
                }
            }
        }
    }
}
