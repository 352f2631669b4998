/*
 * Six drop item kinds, declared in order with implicit values zero to five.
 */
using UnityEngine;

public enum DropItems { 
金币宝箱,
小奇幻币宝箱,
英雄碎片,
新英雄碎片,
稀有宝箱,
黄金宝箱
}
