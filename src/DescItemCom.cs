/*
 * Inspector-set references to one item's layout group, icon image and text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DescItemCom : MonoBehaviour
{
   
    public LayoutGroup DescItemLygp;
    public Image IconImg;
    public Text DescTxt;

    void Awake()
    {
        
    }

}
