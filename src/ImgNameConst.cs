// Token: 0x02000251 RID: 593
public static class ImgNameConst
{
    /// <summary>
    /// Runs once, before the first access to any member. It is the only place these readonly fields
    /// can be assigned, and any field it leaves unassigned stays null. readonly fixes only the
    /// array references: elements of the string arrays can still be overwritten at runtime.
    /// </summary>
    static ImgNameConst()
    {
    }

    // Token: 0x04000C99 RID: 3225
    public static readonly string[] MissionIcon;

    // Token: 0x04000C9A RID: 3226
    public static readonly string[] MissionProgress;

    // Token: 0x04000C9B RID: 3227
    public static readonly string[] BuffIcon;

    // Token: 0x04000C9C RID: 3228
    public static readonly string[] BuffBg;

    // Token: 0x04000C9D RID: 3229
    public static readonly string[] BuffLight;

    // Token: 0x04000C9E RID: 3230
    public static readonly string[] ItemIconUrl;

    // Token: 0x04000C9F RID: 3231
    public static readonly string[] ItemBigIconUrl;

    // Token: 0x04000CA0 RID: 3232
    public static readonly string[] ShopItemIconUrl;

    // Token: 0x04000CA1 RID: 3233
    public static readonly string MenuBtnSelect_machine;

    // Token: 0x04000CA2 RID: 3234
    public static readonly string MenuBtnUnSelect_machine;

    // Token: 0x04000CA3 RID: 3235
    public static readonly string UpgradeTypeIcon;

    // Token: 0x04000CA4 RID: 3236
    public static readonly string EvolveTypeIcon;

    // Token: 0x04000CA5 RID: 3237
    public static readonly string UpgradeTypeBtnImg;

    // Token: 0x04000CA6 RID: 3238
    public static readonly string EvolveTypeBtnImg;

    // Token: 0x04000CA7 RID: 3239
    public static readonly string DisBtnImg;

    // Token: 0x04000CA8 RID: 3240
    public static readonly string MissionDisBtn;

    // Token: 0x04000CA9 RID: 3241
    public static readonly string orderBtnBgGreen;

    // Token: 0x04000CAA RID: 3242
    public static readonly string orderBtnBgDis;

    // Token: 0x04000CAB RID: 3243
    public static readonly string[] OrderTitleBgImg;

    // Token: 0x04000CAC RID: 3244
    public static readonly string Reward_gem;

    // Token: 0x04000CAD RID: 3245
    public static readonly string Reward_Money;

    // Token: 0x04000CAE RID: 3246
    public static readonly string[] ShopNodeTitleBg;

    // Token: 0x04000CAF RID: 3247
    public static readonly string BtnBgBlue;

    // Token: 0x04000CB0 RID: 3248
    public static readonly string MenuBtnSelect_manager;

    // Token: 0x04000CB1 RID: 3249
    public static readonly string MenuBtnUnSelect_manager;

    // Token: 0x04000CB2 RID: 3250
    public static readonly string[] MachineIconAndBg;

    // Token: 0x04000CB3 RID: 3251
    public static readonly string[] MachineIconAndBg_dis;

    // Token: 0x04000CB4 RID: 3252
    public static readonly string[] MachineIcon;

    // Token: 0x04000CB5 RID: 3253
    public static readonly string PotatoUrl;

    // Token: 0x04000CB6 RID: 3254
    public static readonly string OrderIconUrl;

    // Token: 0x04000CB7 RID: 3255
    public static readonly string SeniorOrderIconUrl;

    // Token: 0x04000CB8 RID: 3256
    public static readonly string FieldUrl;

    // Token: 0x04000CB9 RID: 3257
    public static readonly string FieldDisUrl;

    // Token: 0x04000CBA RID: 3258
    public static readonly string HarvestIconUrl;

    // Token: 0x04000CBB RID: 3259
    public static readonly string TransportAddIconUrl;

    // Token: 0x04000CBC RID: 3260
    public static readonly string CenterMachineIconUrl;

    // Token: 0x04000CBD RID: 3261
    public static readonly string Card_upgrade_green;

    // Token: 0x04000CBE RID: 3262
    public static readonly string Card_upgrade_blue;

    // Token: 0x04000CBF RID: 3263
    public static readonly string Card_SpeedIcon;

    // Token: 0x04000CC0 RID: 3264
    public static readonly string Card_ManagerBuffTime;

    // Token: 0x04000CC1 RID: 3265
    public static readonly string[] eAdvancedModelImg;

    // Token: 0x04000CC2 RID: 3266
    public static readonly string[] eAdvancedModelImgMini;

    // Token: 0x04000CC3 RID: 3267
    public static readonly string[] CardQuality;

    // Token: 0x04000CC4 RID: 3268
    public static readonly string[] GiftBagLight;

    // Token: 0x04000CC5 RID: 3269
    public static readonly string[] GiftBagBg;

    // Token: 0x04000CC6 RID: 3270
    public static readonly string[] GiftBagTitle;

    // Token: 0x04000CC7 RID: 3271
    public static readonly string ChapterBg_White;

    // Token: 0x04000CC8 RID: 3272
    public static readonly string ChapterBg_Blue;

    // Token: 0x04000CC9 RID: 3273
    public static readonly string[] MachineCircleIcon;

    // Token: 0x04000CCA RID: 3274
    public static readonly string DefaultCircleIcon;

    // Token: 0x04000CCB RID: 3275
    public static readonly string RewardCircleIcon;

    // Token: 0x04000CCC RID: 3276
    public static readonly string NoadTicketIcon;

    // Token: 0x04000CCD RID: 3277
    public static readonly string AdIcon;

    // Token: 0x04000CCE RID: 3278
    public static readonly string OrderIcon;

    // Token: 0x04000CCF RID: 3279
    public static readonly string GameIcon;

    // Token: 0x04000CD0 RID: 3280
    public static readonly string PointIcon;

    // Token: 0x04000CD1 RID: 3281
    public static readonly string DefaultItem;

    // Token: 0x04000CD2 RID: 3282
    public static readonly string[] AdditionBuffBg;

    // Token: 0x04000CD3 RID: 3283
    public static readonly string[] AdditionIcon;

    // Token: 0x04000CD4 RID: 3284
    public static readonly string HelicopterBtnIcon;

    // Token: 0x04000CD5 RID: 3285
    public static readonly string HelicopterBodyIcon;

    // Token: 0x04000CD6 RID: 3286
    public static readonly string RateUsSmile;

    // Token: 0x04000CD7 RID: 3287
    public static readonly string Star;

    // Token: 0x04000CD8 RID: 3288
    public static readonly string StarGray;

    // Token: 0x04000CD9 RID: 3289
    public static readonly string BtnBlue;

    // Token: 0x04000CDA RID: 3290
    public static readonly string BtnOrange;

    // Token: 0x04000CDB RID: 3291
    public static readonly string RewardLight_blue;

    // Token: 0x04000CDC RID: 3292
    public static readonly string RewardLight_Gold;

    // Token: 0x04000CDD RID: 3293
    public static readonly string[] SlotStartBtnBg;
}
