/*
 * Builds the icons announcing a new level. These are a grid icon with how many grids just
 * unlocked, a scene icon at scene level 1, and one icon per shown function taken from the unlock
 * table.
 */
using System.Collections.Generic;

public class NewLevelDataManager : SingerObject<NewLevelDataManager>
{
    public List<IconDto> GetNewLevelIconData(List<LevelUnlockMananger.UnlockFunction> func, int lvl)
    {
        var icons = new List<IconDto>();
        // Every check below works on the scene level, not the raw level.
        lvl = SingerObject<SceneThingManager>.inst.LvlToSceneLvl(lvl);
        var count = 0;
        // VIP players and scene level 1 get no grid icon, since count stays 0.
        if (!SingerObject<PlayerInfo>.inst.IsVip && lvl > 1 && SingerObject<SceneThingManager>.inst.unlockGridLvl.HasNewUnlock(lvl))
        {
            var ind = SingerObject<SceneThingManager>.inst.unlockGridLvl.GetUnlockLvlIndex(lvl);
            count = SingerObject<SceneThingManager>.inst.unlockGridLvl.GetNewUnlockCountByGridLvlIndex(ind);
        }
        if (count > 0)
        {
            var dto = new IconDto();
            dto.Id = 1;
            dto.Level = count;
            dto.Title = "New Grid";
            icons.Add(dto);
        }
        if (lvl == 1)
        {
            var dto = new IconDto();
            dto.Id = 10;
            dto.Level = 0;
            dto.Title = "New Scene";
            icons.Add(dto);
        }
        func.ListDoSomething((fun, ind) =>
        {
            if (SingerObject<LevelUnlockMananger>.inst.CanShowFunction(fun))
            {
                // The row index is the function value minus 1, so function 1 reads row 0; a null
                // row adds no icon.
                var unlockData = TableLevelUnlockList.inst.list.GetByIndex((int)fun - 1);
                if (unlockData != null)
                {
                    var dto = new IconDto();
                    dto.Title = unlockData.desc;
                    dto.Level = 0;
                    dto.Id = unlockData.icon;
                    dto.UnlockId = unlockData.id;
                    icons.Add(dto);
                }
            }
        });
        return icons;
    }
}
