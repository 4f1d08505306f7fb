/*
 * Single relay for UI and conversation events: listeners subscribe to the static events, and code
 * raises them through the instance methods, which do nothing when no one is subscribed.
 */
using UnityEngine;

public class GlobalEventManager : SingletonMonoBehaviour<GlobalEventManager>
{
    public delegate void StartConversationCallback(GameObject conversationTarget);
    public static event StartConversationCallback StartConversationEvent;

    public delegate void EndConversationCallback(GameObject conversationTarget);
    public static event EndConversationCallback EndConversationEvent;

    public delegate void PersonalizeButtonClickCallback(bool trigger);
    public static event PersonalizeButtonClickCallback PersonalizeButtonClickEvent;

    public delegate void InventoryTabChangeCallback(ITEM_TYPE tabType);
    public static event InventoryTabChangeCallback InventoryTabChangeEvent;

    public void InvokePersonalizeButtonClickEvent(bool personalizationMode)
    {
        if (PersonalizeButtonClickEvent != null)
            PersonalizeButtonClickEvent(personalizationMode);
    }

	public void InvokeInventoryTabChangeEvent(ITEM_TYPE tabType)
	{
		if (InventoryTabChangeEvent != null)
			InventoryTabChangeEvent(tabType);
	}
    /// <summary>
    /// The start flag chooses the event: true raises the start event and false the end event, both
    /// with the same target.
    /// </summary>
    public void InvokeConversationEvent(GameObject conversationTarget, bool start)
    {
        if (start)
        {
            if (StartConversationEvent != null)
                StartConversationEvent(conversationTarget);
        }
        else
        {
            if (EndConversationEvent != null)
                EndConversationEvent(conversationTarget);
        }
    }
}
