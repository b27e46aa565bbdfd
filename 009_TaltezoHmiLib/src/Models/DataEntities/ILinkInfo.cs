/*
 * Read-only view of one link: its key, name, status and type.
 */
namespace Taltezo.HmiLib.Models.DataEntities
{
    public interface ILinkInfo
    {
        LinkKey Key { get;  }

        string Name { get;  }

        LinkStatus Status { get;  }

        LinkTypes Type { get; }
    }
}
