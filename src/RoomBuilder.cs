/*
 * Places five of the given rooms, picked at random without repeats, into a two-by-three grid,
 * leaving the middle cell of the lower row empty. It records each pick's index in the input array.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoomBuilder
{
    private const int rows = 2;
    private const int cols = 3;

    public Transform[] rooms;
    private Transform[,] layout;
    private List<Transform> bag;

    public List<int> selectedRoomIndexes
    {
        get;
        private set;
    }

    /// <summary>
    /// Cell [r,c] uses entry r*3+c, whose x is c-1 and whose y is r; for example, [1,2] uses entry
    /// 5, (1,1,0).
    /// </summary>
    private Vector3[] roomsPositions = new Vector3[] {
        new Vector3(-1, 0, 0),
        new Vector3(0, 0, 0),
        new Vector3(1, 0, 0),
        new Vector3(-1, 1, 0),
        new Vector3(0, 1, 0),
        new Vector3(1, 1, 0),
    };

    public RoomBuilder(Transform[] rooms)
    {
        this.rooms = rooms;
        // The list is created only here, so repeated ArrangeRooms calls keep appending indexes.
        selectedRoomIndexes = new List<int>();
    }

    public void ArrangeRooms()
    {
        layout = new Transform[rows, cols];
        bag = new List<Transform>(rooms);
        
        layout[0,0] = PickRoom();
        layout[0,2] = PickRoom();
        layout[1,0] = PickRoom();
        layout[1,1] = PickRoom();
        layout[1,2] = PickRoom();

        layout[0,0].transform.position = roomsPositions[0];
        layout[0,2].transform.position = roomsPositions[2];
        layout[1,0].transform.position = roomsPositions[3];
        layout[1,1].transform.position = roomsPositions[4];
        layout[1,2].transform.position = roomsPositions[5];
    }

    // pick up a random room in the bag
    private Transform PickRoom()
    {
        // The input needs at least five rooms: with an empty bag, Range returns 0 and bag[0]
        // throws.
        int index = Random.Range(0, bag.Count);
        Transform room = bag[index];
        // record the picked room's index in rooms, not in the shrinking bag
        selectedRoomIndexes.Add(System.Array.IndexOf(rooms, room));
        bag.Remove(room);
        return room;
    }
}
