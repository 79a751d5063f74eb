using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The room is solved when the three buttons are pressed in the order of a random permutation of 1,
/// 2 and 3.
/// </summary>
public class ButtonSequence : MonoBehaviour
{
    public Room room;           // the room that we want to solve

    public Button b1;
    public Button b2;
    public Button b3;

    private int[] sol;          // the solution (shuffled random)
    private int[] ans;          // the client answers (what the client has pressed)
    private int ansCounter;     // counts how many buttons the client has already pressed

    private void Awake()
    {
        sol = new int[3];
        ans = new int[3];
        ansCounter = 0;

        List<int> numsAvailable = new List<int>();
        foreach (int x in new int[3] {1,2,3})
        {
            numsAvailable.Add(x);
        }

        // Drawing without replacement uses each value once, for example sol = {2, 3, 1}.
        for (int i = 0; i < 3; i++)
        {
            int randomNum = UnityEngine.Random.Range(0, numsAvailable.Count);
            sol[i] = numsAvailable[randomNum];
            numsAvailable.RemoveAt(randomNum);
        }
    }

    /// <summary>
    /// A wrong full sequence clears the count and makes all three buttons pressable again. A right
    /// one leaves them pressed.
    /// </summary>
    public void InsertAnswer(int button)
    {
        ans[ansCounter] = button;
        ansCounter++;

        if (ansCounter == 3)
        {
            if (CheckSolution()) {
                room.SolveRoom();
            } else {
                ansCounter = 0;
                b1.ResetInteraction();
                b2.ResetInteraction();
                b3.ResetInteraction();
            }
        }
    }

    private bool CheckSolution()
    {
        return (sol[1] == ans[1]) && (sol[2] == ans[2]) && (sol[0] == ans[0]);
    }
}
