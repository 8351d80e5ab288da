/*
 * Defines an attribute that can only be placed on fields and stores one AutoRefTargetType choice
 * in m_eTargetType.
 */
using System;
using UnityEngine;
using UnityEngine.PlayerLoop;

//拡張属性
// AttributeTargets : 拡張属性を定義したクラスを、どこに使うかの適用範囲を制限する.
//    Field : 変数.
[AttributeUsage(AttributeTargets.Field)]
public class AutoRefAttribute : System.Attribute
{
    public AutoRefTargetType m_eTargetType;

    //↓引数無し.
    public AutoRefAttribute()
    {
        // With no argument, the choice defaults to Self.
        this.m_eTargetType = AutoRefTargetType.Self;
    }
    //↓１引数.
    public AutoRefAttribute(AutoRefTargetType eSearchType)
    {
        this.m_eTargetType = eSearchType;
    }

}
