
/*
 * Part database code table type that adds nothing to its Code base.
 */
namespace HxData.Model
{
    [DbTable(Database = "Part")] public class FrameTypeCode : Code
    {
    }
}
