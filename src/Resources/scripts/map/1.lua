-- マップ1のスクリプト: マップトリガーに入ると、そのトリガーIDで TriggerIn が走る.
function TriggerIn(triggerId, param)
	print("script: map 1 trigger " .. triggerId)
	Wait(1)
	print("script: map 1 trigger " .. triggerId .. " done")
end
