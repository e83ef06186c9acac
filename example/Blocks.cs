using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The LevelGenerator of Level and Builder with its block prefabs, one slot per BlockType, and
    /// the emoji sequences of the start and end characters. A block is a 1x1 cell with an SBlock
    /// whose art is a child "Art".
    /// Objects: LevelGenerator (the built level's Section goes under it); prefabs under
    /// BlockPrefabs: Regular (also pinwheel, key, keyBlock, vanishBlock, spikeEdges, cannon,
    /// expanderSpike, rotatingBlock, aimingCannon, inverseLock), Deadly, Start, End, Power,
    /// PowerNograv, Gem, DeadlyTravel (child Traveler), MovingBlock (child Mover), Enemy (child
    /// Crawler, Body, Face), SuperBouncy (child Highlight), Sticky (stickyBlock, stickyNormal,
    /// stickyReverse), StickySpecial, Ice, OneWay, Water, Current, Up (upBlock, with Bouncy).
    /// </summary>
    public static class Blocks
    {
        public static LevelGenerator Generator()
        {
            LevelGenerator generator = Make.Add<LevelGenerator>("LevelGenerator");
            Transform prefabs = Make.Prefabs("BlockPrefabs");
            GameObject[] p = generator.blockPrefabs = new GameObject[30];
            LayerMask walls = LayerMask.GetMask("Ground", "Deadly", "OneWay");

            GameObject regular = Block("Regular", prefabs, "Ground", "Ground").gameObject;
            foreach (BlockType type in new[] { BlockType.regular, BlockType.pinwheel, BlockType.key, BlockType.keyBlock,
                BlockType.vanishBlock, BlockType.spikeEdges, BlockType.cannon, BlockType.expanderSpike,
                BlockType.rotatingBlock, BlockType.aimingCannon, BlockType.inverseLock })
            {
                p[(int)type] = regular;
            }
            p[(int)BlockType.deadly] = Block("Deadly", prefabs, "Deadly", "Deadly").gameObject;
            p[(int)BlockType.upBlock] = Block("Up", prefabs, "Ground", "Ground").gameObject.AddComponent<Bouncy>().gameObject;

            SBlock start = Block("Start", prefabs, "Untagged", "Item", 0, true);
            start.gameObject.AddComponent<SpitkisserController>().spawnPoint = start.transform;
            p[(int)BlockType.start] = start.gameObject;

            SBlock end = Block("End", prefabs, "Untagged", "Item", 0, true);
            WinZone winZone = end.gameObject.AddComponent<WinZone>();
            winZone.sBlock = end;
            winZone.animator = end.gameObject.AddComponent<Animator>();
            p[(int)BlockType.end] = end.gameObject;

            PowerItem power = Item<PowerItem>("Power", prefabs);
            power.gravityScale = 0.5f;
            p[(int)BlockType.power] = power.gameObject;
            p[(int)BlockType.powerNograv] = Item<PowerItem>("PowerNograv", prefabs).gameObject;
            p[(int)BlockType.valuable] = Item<Gem>("Gem", prefabs).gameObject;
            StickySpecial special = Item<StickySpecial>("StickySpecial", prefabs, "StickySpecial");
            special.gravity = 1;
            p[(int)BlockType.stickySpecial] = special.gameObject;

            // Movers: the collider (and the art) travel on a child; the root stays at the cell.
            SBlock deadlyTravel = Block("DeadlyTravel", prefabs);
            Traveler traveler = Traveler("Traveler", deadlyTravel, 2, 0.45f, 0.6f, walls, "Deadly", 0.4f);
            p[(int)BlockType.deadlyTravel] = deadlyTravel.gameObject;
            deadlyTravel.art = Wire.Art("Art", traveler.transform).transform;

            SBlock moving = Block("MovingBlock", prefabs);
            Traveler mover = Traveler("Mover", moving, 1, 0.55f, 0.65f, walls, "Ground", 0);
            moving.art = Wire.Art("Art", mover.transform).transform;
            p[(int)BlockType.movingBlock] = moving.gameObject;

            SBlock enemy = Block("Enemy", prefabs);
            enemy.gameObject.AddComponent<Enemy>();
            enemy.art = Wire.Art("Art", enemy.transform).transform;
            TravelAlongEdges crawler = Make.Add<TravelAlongEdges>("Crawler", enemy.transform);
            Shape(crawler.gameObject, "Deadly", "Deadly", 0.4f, false);
            crawler.speed = 1;
            crawler.distanceToWall = 0.4f;
            crawler.lookAhead = 0.5f;
            crawler.groundLayer = LayerMask.GetMask("Ground");
            crawler.cornerDuration = 0.2f;
            crawler.movingChild = Make.Go("Body", crawler.transform).transform;
            TravelAlongEdgesFace face = Wire.Art("Face", crawler.movingChild).gameObject.AddComponent<TravelAlongEdgesFace>();
            face.travelAlongEdges = crawler;
            face.lookFactor = 0.1f;
            crawler.disableOnCorner = face;
            p[(int)BlockType.enemyNormal] = enemy.gameObject;

            SBlock bouncy = Block("SuperBouncy", prefabs, "Ground", "Ground");
            SpriteRenderer highlight = Wire.Art("Highlight", bouncy.transform);
            highlight.enabled = false;
            bouncy.gameObject.AddComponent<SuperBounce>().highlightRenderer = highlight;
            p[(int)BlockType.superBouncy] = bouncy.gameObject;

            SBlock sticky = Block("Sticky", prefabs, "Ground", "Ground");
            sticky.isSticky = true;
            p[(int)BlockType.stickyBlock] = p[(int)BlockType.stickyNormal] = p[(int)BlockType.stickyReverse] = sticky.gameObject;
            SBlock ice = Block("Ice", prefabs, "Ground", "Ground");
            ice.isSlippery = true;
            p[(int)BlockType.ice] = ice.gameObject;
            p[(int)BlockType.oneWay] = Block("OneWay", prefabs, "One-way Ground", "OneWay").gameObject;
            p[(int)BlockType.water] = Water("Water", prefabs, 0);
            p[(int)BlockType.current] = Water("Current", prefabs, 500);

            EmojiSequenceSetSO emojis = generator.emojiSequences = ScriptableObject.CreateInstance<EmojiSequenceSetSO>();
            emojis.startSequences = new[] { Sequence(SpitkisserAnimation.spit_excited), Sequence(SpitkisserAnimation.spit_agressive), Sequence(SpitkisserAnimation.spit_excited) };
            emojis.endSequences = new[] { Sequence(SpitkisserAnimation.receive_excited), Sequence(SpitkisserAnimation.receive_agressive), Sequence(SpitkisserAnimation.deliver_excited) };
            generator.defaultEmojiSequence = Sequence(SpitkisserAnimation.receive_excited);
            return generator;
        }

        /// <summary>
        /// A block prefab; with a layer, its collider on the root: a 1x1 box, or a circle of the
        /// radius. Without one, the art is left to the caller.
        /// </summary>
        static SBlock Block(string name, Transform prefabs, string tag = null, string layer = null, float radius = 0, bool trigger = false)
        {
            SBlock block = Make.Add<SBlock>(name, prefabs);
            if (layer != null)
            {
                Shape(block.gameObject, tag, layer, radius, trigger);
                block.art = Wire.Art("Art", block.transform).transform;
            }
            return block;
        }

        /// <summary>
        /// A small round trigger on the Item layer with the item's component.
        /// </summary>
        static T Item<T>(string name, Transform prefabs, string tag = "Untagged") where T : Component
        {
            return Block(name, prefabs, tag, "Item", 0.3f, true).gameObject.AddComponent<T>();
        }

        static void Shape(GameObject go, string tag, string layer, float radius, bool trigger)
        {
            Collider2D collider = radius > 0 ? go.AddComponent<CircleCollider2D>() : go.AddComponent<BoxCollider2D>();
            if (collider is CircleCollider2D circle)
            {
                circle.radius = radius;
            }
            collider.isTrigger = trigger;
            go.tag = tag;
            go.layer = LayerMask.NameToLayer(layer);
        }

        /// <summary>
        /// A child going right and back, turning at walls, put back on each spawn.
        /// </summary>
        static Traveler Traveler(string name, SBlock block, float speed, float lookStart, float lookEnd, LayerMask walls, string kind, float radius)
        {
            Traveler traveler = Make.Add<Traveler>(name, block.transform);
            Shape(traveler.gameObject, kind, kind, radius, false);
            traveler.doesMoveHorizontal = true;
            traveler.speed = speed;
            traveler.lookStartDistance = lookStart;
            traveler.lookEndDistance = lookEnd;
            traveler.groundLayer = walls;
            traveler.revertPositionOnSpawn = true;
            return traveler;
        }

        /// <summary>
        /// Water (current 0) or a current pushing along the block's up.
        /// </summary>
        static GameObject Water(string name, Transform prefabs, float current)
        {
            GameObject water = Block(name, prefabs, "Untagged", "Water", 0, true).gameObject;
            // The flow is a private serialized field, set as the inspector does.
            typeof(Water).GetField("current", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(water.AddComponent<Water>(), current);
            return water;
        }

        static EmojiSequenceSO Sequence(SpitkisserAnimation animation)
        {
            EmojiSequenceSO sequence = ScriptableObject.CreateInstance<EmojiSequenceSO>();
            sequence.emoji = Assets.blank;
            sequence.deliverReceiveAnimation = animation;
            return sequence;
        }
    }
}
