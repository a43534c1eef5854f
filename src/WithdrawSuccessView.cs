/*
 * An empty StrangeIoC view that adds nothing to the base View class.
 */
using UnityEngine;
using Zalrevik;
using strange.extensions.mediation.impl;

public class WithdrawSuccessView : View
{
    
}
