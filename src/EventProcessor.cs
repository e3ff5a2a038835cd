/*
 * Hands work to the main thread. QueueEvent adds an action under a lock, and each Update runs the
 * queued actions in order outside the lock, including ones queued while it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 把 socket 執行緒上的動作交給主執行緒, 在 Update 裡執行.
// 要掛在場景一直存在的物件上 (Main 建立).
public class EventProcessor : MonoBehaviour
{
    static readonly Queue<Action> s_Queue = new Queue<Action>();

    public static void QueueEvent(Action action)
    {
        lock (s_Queue)
        {
            s_Queue.Enqueue(action);
        }
    }

    void Update()
    {
        while (true)
        {
            Action action;
            lock (s_Queue)
            {
                if (s_Queue.Count == 0) return;
                action = s_Queue.Dequeue();
            }
            action();
        }
    }
}
