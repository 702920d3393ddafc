namespace ZendaRa
{
    /// <summary>
    /// Effects played by ParticleManager.PlayEffect: the spell previews and the death effect.
    /// </summary>
    public enum ParticleType
    {
        Magic_skill1,
        Magic_skill2,
        Magic_skill3,
        Magic_skill4,
        Magic_skill5,
        Magic_skill6,
        Magic_skill7,
        Magic_skill8,
        Magic_skill9,
        Magic_skill10,
        Magic_skill11,
        Magic_skill12,
        Magic_skill13,
        Magic_skill14,
        Magic_skill15,
        /// <summary>
        /// 死亡特效, the DeathAction of the table rows
        /// </summary>
        Death_Common
    }
}
