/*
 * Trial-game individ with no behaviour of its own beyond SmallGameIndivid.
 */
using UnityEngine;

public class IndividTrial : SmallGameIndivid
{
}
