/*
 * Groups a list of manager models under a single eManagerType value.
 */
using System.Collections.Generic;

/// <summary>
/// 管理者名单列表
/// </summary>
public class ManagerMusterModel {
    public eManagerType ManagerType;
    public List<ManagerModel> Managers;
}
