/*
 * One effect-queue entry: attribute value, interval, remaining and initial counts, and function.
 */
using System;

//效果队列的一个元素
public struct EffectAttribute<T>
{
    public  T attribute;//效果属性
    public  float interval;//计算间隔时间
    public int count;//当前还剩几次
    public int reCount;//记录当前效果初始值
    public Func<T>  func;//效果使用函数
}
