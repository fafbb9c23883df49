/*
 * Shows the speaker's image in the slot whose point tag matches the line and greys out every other
 * slot. Show stores the asset and line so that ReShow can repeat them after a display mode change.
 * The image comes from the asset's character data, and the face is shown only when the line has a
 * face tag.
 */
using UI.TextWindowExtention.Chara;
using UnityEngine;
using System.Collections.Generic;
using EscapeSystem;

namespace UI
{
    using System.Linq;

    public class UITextWindowChara : MonoBehaviour
    {
        [SerializeField]
        private List<CharaSprite> charas;
        private TextDataAsset textasset;
        private TextDataAsset.DataObj dataobj;

        public void AllDisable()
        {
            charas.ForEach(chara => chara.IsImgActive = false);
        }

        public void ReShow()
        {
            if(textasset == null || dataobj == null)
                return;

            Show(textasset, dataobj);
        }

        public void Show(TextDataAsset _textasset, TextDataAsset.DataObj _dataobj)
        {
            textasset = _textasset;
            dataobj = _dataobj;

            // Worked: with slots tagged L, C and R and a line point of C, slot C is shown and L
            // and R are greyed. Among slots sharing the line's tag, only the first is used; with
            // no match nothing changes.
            var charadefaults = charas.Where(chara => chara.GetPointTag != dataobj.point).ToList();
            
            var chara_data = charas.Where(chara => chara.GetPointTag == dataobj.point)
                .FirstOrDefault();

            if(chara_data != null)
            {
                chara_data.IsImgActive = CharaSwitch.IsChara;
                chara_data.GrayScale(false);

                if(charadefaults != null)
                {
                    for(int i = 0; i < charadefaults.Count; i++)
                    {
                        charadefaults[i].GrayScale(true);
                    }
                }

                var textureData = textasset.GetCharaData(dataobj.charatag);
                if(textureData != null)
                {
                    chara_data.SetImgSprite = textureData.chara;
                }

                chara_data.IsFaceActive = !string.IsNullOrEmpty(dataobj.facetag);

                if(chara_data.IsFaceActive && textureData != null)
                {
                    chara_data.SetFaceSprite = textureData.GetFaceSprite(dataobj.facetag);
                }
            }
        }
    }
}
