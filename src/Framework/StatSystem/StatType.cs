namespace Framework.StatSystem
{
    public class StatType
    {
        /// <summary>
        /// Compared by reference, so each id below is its own key.
        /// </summary>
        public class Id { }

        public static readonly Id Example = new Id();
        public static readonly Id WalkSpeed = new Id();
        public static readonly Id JumpHeight = new Id();
        public static readonly Id MaxJumpCount = new Id();
    }
}
