/*
 * Serializable array of animation event containers. The parameterless constructor leaves it null,
 * and the list constructor copies the list into a new array.
 */
using System.Collections.Generic;

[System.Serializable]
public class AnimationEventsContainerData
{
	public AnimationEventsContainer[] animEventsContainers;
	
	public AnimationEventsContainerData ()
	{
	}
	
	public AnimationEventsContainerData (List<AnimationEventsContainer> newAnimEventsContainer)
	{
		animEventsContainers = newAnimEventsContainer.ToArray();	
	}
}
