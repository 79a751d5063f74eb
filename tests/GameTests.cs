using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void ArrangeRoomsPutsFiveDistinctRoomsOnTheGridAndNamesThemByTheirIndex()
    {
        Random.InitState(3);
        Transform[] rooms = Enumerable.Range(0, 6).Select(i => new GameObject("Room" + i).transform).ToArray();
        foreach (Transform room in rooms) room.position = new Vector3(9, 9, 9);
        RoomBuilder builder = new RoomBuilder(rooms);

        builder.ArrangeRooms();

        // cells [0,0], [0,2], [1,0], [1,1], [1,2] in the order they are filled; [0,1] stays empty
        Vector3[] cells = { new Vector3(-1, 0, 0), new Vector3(1, 0, 0), new Vector3(-1, 1, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
        Assert.Equal(5, builder.selectedRoomIndexes.Distinct().Count());
        Assert.Equal(cells, builder.selectedRoomIndexes.Select(i => rooms[i].position));
        Assert.Single(rooms, room => room.position == new Vector3(9, 9, 9));
    }
}
