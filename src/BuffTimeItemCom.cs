/*
 * Inspector references for a buff entry's background, icon and remaining-time text.
 */
using UnityEngine;
using UnityEngine.UI;
using PririTo;

public class BuffTimeItemCom : MonoBehaviour
{
    public Image BuffTimeImg;
    public Image IconImg;
    public Text TimeTxt;
    
    void Awake()
    { 
    }
}
